/*
 * Turns raw fuel-sensor readings stored in SQL Server into stored fuel levels, then finds and
 * records fuel changes between consecutive levels. Each Agregate call runs four steps in order. If
 * the queue is empty, GetLevels loads unanalyzed levels. FindLevels reads the next batch of
 * readings after mLastPoint and feeds them, voltage-filtered and optionally averaged, into
 * FuelLevel. SaveLevels writes the new levels in one transaction and appends them to the queue.
 * AnalizeLevels compares queued pairs, storing a FuelChange with its lines and descriptions and
 * marking each first level as analyzed. mLastPoint, the queue and the partial FuelLevel persist
 * between calls, and LoadParams must run before Agregate because most steps read mConfig.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Torlafen.FuelAgregationDefs;
using Torlafen.CliSrvComm;
using Torlafen.SrvTools;
using Torlafen.DataTypes;
using System.Data.SqlTypes;

namespace Torlafen.ASAgregation
{
    /// <summary>
    /// One instance serves one fuel aggregation, keyed by FuelObjIndex.Index. Its fields carry
    /// progress between Agregate calls, so the same object is meant to be called repeatedly, each
    /// call continuing where the previous one stopped.
    /// </summary>
    class FuelAgregObj : AgregMeasObj
    {
        private const byte AlgVersion = 3; 

        // projektowane parametry agregacji:
        private int mMeasureObjID = 0; // identyfikator obiektu            
        /// <summary>
        /// Built into the cached measurement queries as f.idParameter. A change made after those
        /// queries are first built does not reach them.
        /// </summary>
        private int mFuelID = 0; // identyfikator paramertu
        /// <summary>
        /// Used only as the lower bound for the first search, when no saved level ends later than
        /// it.
        /// </summary>
        private DateTime mStart; // czas rozpoczecia agregacji        
        /// <summary>
        /// FindLevels compares every measurement stamp against this. The first stamp at or after it
        /// closes the current level and sets mAgregEnd.
        /// </summary>
        private DateTime? mStop = null; // czas zakonczenia (brak == do teraz [na biezaco])
        /// <summary>
        /// Becomes the TOP count of the level-search query, so one FindLevels pass reads at most
        /// this many rows, for example at most 1000 with the default.
        /// </summary>
        private int mPointsCnt = 1000; // ilosc pomiarow pobieranych w jednym przebiegu
        // zliczane parametry agregacji:
        private int mLevelsSaved = 0; // zapisane poziomy paliwa
        /// <summary>
        /// Reset at the start of each analysis step in Agregate and incremented in AnalizeAndSave,
        /// so it covers only the latest call.
        /// </summary>
        private int mChangeAccepted = 0; // zaakceptowanych zmian
        private int mChangeDiscard = 0; // odrzuconych zmian
        // flagi i zmienne pomocnicze 
        private bool mAgregEnd = false; // flaga zakonczenia agregacji
        /// <summary>
        /// Resume point for the measurement search. It stays null until FindLevels first runs and
        /// then follows the stamp of each row read. The query uses a strict greater-than, so the
        /// row at this stamp is never read twice.
        /// </summary>
        private DateTime? mLastPoint = null; // czas ostatniego przetworzonego obiektu z bazy
        /// <summary>
        /// Levels finished by FindLevels but not yet stored. SaveLevels empties the list only after
        /// its transaction commits, so after a failed save the same levels are written again on the
        /// next call.
        /// </summary>
        private List<FuelLevelInfo> mNewLevels = null; // utworzone poziomy, do nowy poziomów
        /// <summary>
        /// Chronological queue of stored levels. Element 0 is compared with element 1, and the last
        /// element stays queued because it has no successor yet.
        /// </summary>
        private List<FuelLevelInfo> mLevelsToAnalize = null; // poziomy do analizy - pierwszy jest przetwarzany
        /// <summary>
        /// Created lazily and kept for the object's lifetime, so a level being built at the end of
        /// one batch continues with the next batch.
        /// </summary>
        private FuelLevel mFuelLevel = null; // obsługa poziomów
        
        private IMsgManager mMsgManager = null; // do wysyłania wiadomości do modułów LBSuport
        /// <summary>
        /// Created only when AveragingData is on. FindLevels uses it only under that same flag.
        /// </summary>
        private ShortAverage mAverageData = null; // uśrednianie wyników

        /// <summary>
        /// Null until LoadParams runs. UsingParameter, FindLevels and the query builders
        /// dereference it, so calling them earlier throws a NullReferenceException.
        /// </summary>
        private FuelAlgXMLConfig mConfig = null; // Konfiguracja algorytmu.

        // Query strings
        private string mLastPointQuery = "";
        /// <summary>
        /// The query fields below use the empty string to mean "not built yet". Each getter builds
        /// its SQL once, with the database name and configuration ids embedded, and reuses it.
        /// SetPointsCnt clears mFuelMeasLevelQuery because that query embeds the TOP count.
        /// </summary>
        private string mFuelMeasLevelQuery = "";
        private string mFuelLevelQuery = "";
        private string mFuelLevelMarkQuery = "";
        private string mFuelMeasChangeQuery = "";
        private string mBinaryQuery = "";
        private string mNearestPosQuery = "";

        /// <summary>
        /// The base receives the database name and a FuelObjIndex built from it. The caller still
        /// has to set MeasureObjID, FuelParameter, Start and Stop and call LoadParams before
        /// Agregate can run.
        /// </summary>
        public FuelAgregObj(string dbName)
            : base( dbName,  new FuelObjIndex(dbName))
        {
            mStop = null;
            mMeasureObjID = 0;
            mFuelID = 0;
            // Default start is the construction moment, so without a Start assignment only
            // readings newer than object creation are searched.
            mStart = DateTime.Now;
            mPointsCnt = 1000;
            mNewLevels = new List<FuelLevelInfo>();
            mLevelsToAnalize = new List<FuelLevelInfo>();
            mAgregEnd = false;
            mConfig = null;
        }

        // agregacja
        public override bool Agregate()
        {
            // Every exception from the pipeline, including a missing configuration, is logged and
            // turned into false. The in-memory queues are kept, so the next call retries from the
            // same state.
            try
            {
                // Counts only levels saved during this call. SaveLevels adds to it after a commit.
                mLevelsSaved = 0;

                // pobierz poziomy paliwa
                if ( mLevelsToAnalize.Count == 0 )
                {
                    // wyszukaj na nowo
                    if ( !GetLevels() )
                        return false;
                }

                // Once mAgregEnd is set, FindLevels returns true at once, so later calls only
                // store leftovers and drain the queue.
                if ( !FindLevels() )
                    return false;

                // Saving must come before analysis, because change rows reference the LevelID
                // values that the addFuelLevel return value assigns here.
                if ( !SaveLevels() )
                    return false;

                // Per-call counters. AnalizeAndSave increments them for each change found.
                mChangeAccepted = 0;
                mChangeDiscard = 0;                
                if ( !AnalizeLevels() )
                    return false;
            }
            catch ( Exception e )
            {
                LogMgr.Log(LogMgr.LogLevel.Error, e);
                return false;
            }

            // AgregateEnd needs both the stop time reached and at most one level left in the
            // queue, so the database flag is set only after all analyzable pairs are done. On
            // later successful calls the same UPDATE runs again.
            if ( AgregateEnd )
                TurnOffAgregation();

            return true;
        }

        // czy obiekt stosuje algorytm korzystajacy z danego parametru
        public override bool UsingParameter(int idParameter)
        {
            // The move and voltage ids are read from mConfig whenever the id is not the fuel
            // parameter, so this throws if LoadParams has not run.
            if (idParameter == FuelParameter)
                return true;
            else if (mConfig.MainParameters.MoveFilter.MoveParamId == idParameter)
                return true;
            else if (mConfig.MainParameters.PowerFilter.VoltageId == idParameter)
                return true;
            else
                return false;
        }

        // czy ta agregacja ma dane id
        public override bool HaveID(int idAggreg)
        {
            // Compares the requested id with the aggregation key held by the FuelObjIndex passed
            // to the base constructor.
            FuelObjIndex index = mIndex as FuelObjIndex;
            return (index.Index == idAggreg);
        }

        // usun wszystkie przeliczone dane od daty
        public override void FreeData(DateTime from, int idDBUser)
        {
            // The removal and the recalculation request run as two separate autocommitted calls.
            // If the second call fails, the removal stays. Errors are only logged, so the caller
            // gets no failure signal.
            try
            {
                FuelObjIndex index = mIndex as FuelObjIndex;
                //czyszczenie
                SqlCommand commFree = mConnection.CreateCommand();
                commFree.CommandType = System.Data.CommandType.StoredProcedure;
                // The database name is bracketed into the procedure name, so the call runs in this
                // aggregation's database over the shared connection.
                commFree.CommandText = "[" + mBaseName + "].[dbo].removeFuels";
                commFree.Parameters.Add("@idFuelAgregation", System.Data.SqlDbType.Int).Value = index.Index;
                commFree.Parameters.Add("@delFrom", System.Data.SqlDbType.DateTime).Value = from;

                commFree.ExecuteNonQuery();
                // dodanie zlecenia na przeliczenie
                SqlCommand commRecalc = mConnection.CreateCommand();
                commRecalc.CommandType = System.Data.CommandType.StoredProcedure;
                commRecalc.CommandText = "[" + mBaseName + "].[dbo].addFuelRecalculation";
                commRecalc.Parameters.Add("@idFuelAgregation", System.Data.SqlDbType.Int).Value = index.Index;
                commRecalc.Parameters.Add("@idDBUser", System.Data.SqlDbType.Int).Value = idDBUser;
                commRecalc.Parameters.Add("@recalcFrom", System.Data.SqlDbType.DateTime).Value = from;                
                
                commRecalc.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                LogMgr.Log(LogMgr.LogLevel.Error, e);
            }
        }

        // odbierz status
        public override AggregObjSatus GetStatus()
        {
            // Builds a snapshot from in-memory fields only. No query runs here.
            AggregObjSatus status = new AggregObjSatus();
            FuelObjIndex index = mIndex as FuelObjIndex;

            status.BaseName = BaseName;
            // The last queued level is left out because it cannot be analyzed until a later level
            // exists. Three queued levels report 2, and one or zero report 0.
            status.AggCount = (mLevelsToAnalize.Count > 0 ? mLevelsToAnalize.Count - 1 : 0);
            status.AggregID = index.Index;
            status.AggregType = AggregationModules.Fuel;
            // GetValueOrDefault yields DateTime.MinValue when nothing has been processed yet.
            // StopTime below does the same when no stop is set.
            status.LastRecordTime = mLastPoint.GetValueOrDefault();
            status.IdMeasureObject = mMeasureObjID;
            status.IdParameter = mFuelID;
            status.StartTime = mStart;
            status.StopTime = mStop.GetValueOrDefault();
            status.Off = AgregateEnd;

            return status;
        }

        // Init algorytmu.
        public void LoadParams(string paramXml)
        {
            // Only the exact empty string is rejected here. Any other text goes to LoadXML.
            if (paramXml == "")
                throw new ArgumentException("Empty fuel agregation parameters.");

            mConfig = new FuelAlgXMLConfig("FuelTorlafen");
            mConfig.LoadXML(paramXml);

            // The averaging buffer size comes from AvgDataPoints. Without AveragingData no buffer
            // is created, and FindLevels never touches it.
            if (mConfig.MainParameters.AveragingData)
                mAverageData = new ShortAverage(mConfig.MainParameters.AvgDataPoints);
        }

        // ustawienie ilości pomiarów do uśredniania.
        public void SetPointsCnt(int points)
        {
            // Clearing the cached query makes the next FindLevels rebuild it with the new TOP
            // count. Passing the current value keeps the cache.
            if (mPointsCnt != points)
            {
                mPointsCnt = points;
                mFuelMeasLevelQuery = ""; // reset zapytania.            
            }
        }

        // przycięcie agregacji do nowej daty rozpoczęcia
        public void CutAggregation(DateTime dt)
        {
            // Only the stored-procedure call is made here. Errors are logged and not rethrown.
            try
            {
                // dodanie zlecenia na przeliczenie
                SqlCommand commRecalc = mConnection.CreateCommand();
                commRecalc.CommandType = System.Data.CommandType.StoredProcedure;
                commRecalc.CommandText = "[" + mBaseName + "].[dbo].cutFuelAgg";
                // dt.Date drops the time of day, keeping local midnight of that day, and
                // ToUniversalTime then shifts it by the UTC offset. A local-time input at 14:30
                // therefore becomes that day's local midnight expressed in UTC.
                commRecalc.Parameters.Add("@newStart", System.Data.SqlDbType.DateTime).Value = dt.Date.ToUniversalTime();
                
                commRecalc.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                LogMgr.Log(LogMgr.LogLevel.Error, e);
            }
        }

        // wyłączenie agregacji (flaga offFlag = 1) - automatycznie dzialajacej (wowczas gdy jest większa ilość poziomów)
        private void TurnOffAgregation()
        {
            // Errors are logged only, so Agregate still returns true if the flag update fails.
            try
            {
                FuelObjIndex index = mIndex as FuelObjIndex;

                SqlCommand command = mConnection.CreateCommand();
                // Sets offFlag to 1 for this aggregation's row, with the row id embedded as a
                // number and the database name bracketed.
                command.CommandText = String.Format("UPDATE [{0}].[dbo].FuelAgregation SET offFlag = 1 "
                                                + "WHERE idFuelAgregation = {1}", mBaseName, index.Index );
                command.ExecuteNonQuery();
            }
            catch (Exception exc)
            {
                LogMgr.Log(LogMgr.LogLevel.Error, exc);
            }
        }

        // pobiera poziomy paliwa do analizy
        private bool GetLevels()
        {
            // Appends to mLevelsToAnalize. Agregate calls this only when the queue is empty, so
            // rows still marked analized = 0 are not queued twice.
            bool result = true;
            SqlDataReader dataReader = null;
            try
            {
                SqlCommand command = mConnection.CreateCommand();
                command.CommandText = GetFuelLevelQuery();

                // Rows arrive ordered by start, which keeps the queue chronological as the pair
                // analysis requires.
                dataReader = command.ExecuteReader();
                while ( dataReader.Read() )
                {
                    FuelLevelInfo lev = new FuelLevelInfo();

                    lev.LevelID = dataReader.GetInt32(0);
                    lev.Start = dataReader.GetDateTime(1);
                    lev.Stop = dataReader.GetDateTime(2);
                    // average is read as a single-precision float and delta as a double. A column
                    // of another type throws InvalidCastException, which is not caught here and
                    // reaches Agregate's handler.
                    lev.Average = dataReader.GetFloat(3);
                    lev.Delta = dataReader.GetDouble(4);

                    mLevelsToAnalize.Add(lev);
                }
            }
            catch (SqlException exc)
            {
                LogMgr.Log(LogMgr.LogLevel.Error, exc);
                result = false;
            }
            finally
            {
                // The reader is closed on every path so the connection is free for the next
                // command. Rows read before an error stay queued.
                if (dataReader != null)
                    dataReader.Close();
            }

            return result;
        }        

        // wyszukuje poziomy paliwa
        private bool FindLevels()
        {
            bool result = true;

            // After the stop time has been reached, no further readings are read.
            if ( mAgregEnd )
                return result;

            // Level size and accuracy come from configuration, and they are fixed when the object
            // is first created.
            if (mFuelLevel == null)
            {
                mFuelLevel = new FuelLevel(mConfig.MainParameters.LevelSize);
                mFuelLevel.SetAccuracy(mConfig.MainParameters.LevelAccuracy);
            }

            SqlDataReader dataReader = null;
            try
            {
                // ustaw czas od którego wyszukiwać ( jeżeli reset flagi analize to może być spokojnie później)
                if (!mLastPoint.HasValue)
                {
                    // On the first pass, reading resumes after the latest stop among saved levels.
                    // If none exist or they end before mStart, reading starts at mStart. For
                    // example, a saved MAX(stop) earlier than mStart is replaced by mStart.
                    mLastPoint = GetLastPoint();

                    // jeżeli w tej agregacji niezostały znalezione jeszcze żadne poziomy paliwa
                    if (!mLastPoint.HasValue || mLastPoint.Value < mStart)
                        mLastPoint = mStart;
                }

                SqlCommand command = mConnection.CreateCommand();
                command.CommandText = GetFuelMeasLevelQuery();
                // By this point mLastPoint always has a value, so @fromTime is always bound. This
                // matches the clause GetFuelMeasLevelQuery appends when mLastPoint is set.
                if (mLastPoint.HasValue)
                    command.Parameters.Add("@fromTime", SqlDbType.DateTime).Value = mLastPoint.Value;

                // do znajdowania zmiany na zasadzie średnich z poziomów (nie pomiarów)
                float? lastAverage = null;
                // Seeds change detection with the most recent level average. Unsaved new levels
                // take precedence over queued ones. With no levels at all it stays null.
                if ( mNewLevels.Count > 0 )
                    lastAverage = mNewLevels[mNewLevels.Count - 1].Average;
                else if( mLevelsToAnalize.Count > 0 )
                    lastAverage = mLevelsToAnalize[mLevelsToAnalize.Count - 1].Average;

                // wyszukiwanie zmian
                dataReader = command.ExecuteReader();
                while (dataReader.Read())
                {
                    FuelMeasure meas = new FuelMeasure();
                    // Stamp is read first so the stop check can run before the remaining columns
                    // are read.
                    meas.Stamp = dataReader.GetDateTime(0);

                    // jeżeli pomiar po czasie zakończenia - zakończ agregację
                    if ( mStop.HasValue && meas.Stamp >= mStop.Value )
                    {
                        // pobierz ostatni poziom
                        FuelLevelInfo levLast = mFuelLevel.GetLevel(null);
                        // GetLevel(null) returns whatever level FuelLevel is still holding, or
                        // null if there is none. The loop then breaks without advancing
                        // mLastPoint, so the reading at or after the stop time is never consumed.
                        if (levLast != null)
                            mNewLevels.Add(levLast);

                        mAgregEnd = true;
                        break;
                    }

                    meas.Fuel = dataReader.GetFloat(1);
                    // Column 2 exists only when the query joined voltage, which happens under this
                    // same VoltageId check.
                    if (mConfig.MainParameters.PowerFilter.VoltageId != 0)
                        meas.Voltage = dataReader.GetFloat(2);

                    // uwzględnienie filra zasilania
                    if (mConfig.MainParameters.PowerFilter.VoltageId == 0 
                        || meas.Voltage >= mConfig.MainParameters.PowerFilter.VoltageLevel)
                    {
                        FuelLevelInfo lev = null;
                        // uśrednianie danych
                        if (mConfig.MainParameters.AveragingData)
                        {
                            // A null result means the averager produced no value for this reading,
                            // so no measure reaches FuelLevel. Otherwise the returned struct takes
                            // the buffer's Average as Fuel and the current reading's stamp, move,
                            // voltage and work.
                            FuelMeasure? avgMeas = mAverageData.Add(meas);
                            if (avgMeas != null)
                            {
                                FuelMeasure avg = avgMeas.Value;
                                avg.Fuel = mAverageData.Average;
                                avg.Stamp = meas.Stamp;
                                avg.Move = meas.Move;
                                avg.Voltage = meas.Voltage;
                                avg.Work = meas.Work;
                                // AddMeasure returns a finished level or null. It compares against
                                // lastAverage using ChangeThreshold.
                                lev = mFuelLevel.AddMeasure(avg, lastAverage, mConfig.MainParameters.ChangeThreshold);
                            }
                        }
                        else
                            lev = mFuelLevel.AddMeasure(meas, lastAverage, mConfig.MainParameters.ChangeThreshold);

                        if (lev != null)
                        {
                            // lastAverage follows each new level, so the next level is judged
                            // against the latest one rather than the batch's starting level.
                            mNewLevels.Add(lev);
                            lastAverage = lev.Average;
                        }
                    }

                    // Advanced for every row read, including rows skipped by the voltage filter.
                    // The next call therefore resumes right after the last stamp of this batch.
                    mLastPoint = meas.Stamp;
                }
            }
            catch (SqlException exc)
            {
                LogMgr.Log(LogMgr.LogLevel.Error, exc);
                result = false;
            }
            finally
            {
                if (dataReader != null)
                    dataReader.Close();
            }

            return result;
        }

        // zapisuje poziomy paliwa
        private bool SaveLevels()
        {
            // All new levels are inserted in one transaction. Either every level gets its LevelID
            // and joins the queue, or the transaction rolls back and the list is kept for the next
            // attempt.
            bool result = true;

            SqlTransaction trans = null;
            try
            {
                trans = mConnection.BeginTrans();

                FuelObjIndex index = mIndex as FuelObjIndex;
                SqlCommand command = mConnection.CreateCommand(trans);
                command.CommandType = System.Data.CommandType.StoredProcedure;
                command.CommandText = "[" + mBaseName + "].[dbo].addFuelLevel";
                // Parameters are read and written by position below. The return-value parameter
                // must stay at index 0, and the add order must match the index assignments.
                command.Parameters.Add("@idFuelLevel", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                command.Parameters.Add("@idFuelAgregation", SqlDbType.Int);
                command.Parameters.Add("@start", SqlDbType.DateTime);
                command.Parameters.Add("@stop", SqlDbType.DateTime );
                command.Parameters.Add("@average", SqlDbType.Real );
                command.Parameters.Add("@delta", SqlDbType.Float );
                command.Parameters.Add("@pointCnt", SqlDbType.Int);

                foreach ( FuelLevelInfo lev in mNewLevels )
                {
                    // The same parameter objects are reused for every level, and only their values
                    // change between executions.
                    command.Parameters[1].Value = index.Index;
                    command.Parameters[2].Value = lev.Start;
                    command.Parameters[3].Value = lev.Stop;
                    command.Parameters[4].Value = lev.Average;
                    command.Parameters[5].Value = lev.Delta;
                    command.Parameters[6].Value = lev.PointCount;

                    command.ExecuteNonQuery();

                    // The id returned by addFuelLevel is stored on the level object. Later
                    // AnalizeAndSave and MarkLevel use it to reference the row.
                    lev.LevelID = (int)command.Parameters[0].Value;
                }

                // Nulling trans after the commit stops the finally block from rolling back a
                // committed transaction.
                trans.Commit(); trans = null;

                mLevelsSaved += mNewLevels.Count;
                // Levels move to the analysis queue only after the commit, so the queue never
                // holds levels without database ids.
                mLevelsToAnalize.AddRange(mNewLevels);
                mNewLevels.Clear();
            }
            catch (SqlException exc)
            {
                LogMgr.Log(LogMgr.LogLevel.Error, exc);
                result = false;
            }
            finally
            {
                if (trans != null) // zakończenie transakcji przed zakończeniem metody.
                    trans.Rollback();
            }

            return result;
        }

        // algorytm do znajdowania zmian
        private bool AnalizeLevels()
        {
            // Stops at one remaining level, because the last level needs a successor to form a
            // pair.
            while ( mLevelsToAnalize.Count > 1 )
            {
                bool levelAnalized = false;
                // A pair is analyzed only when the averages differ by at least ChangeThreshold and
                // the change is not faster than MaxChangeSpeed.
                FuelLevelInfo lev1 = mLevelsToAnalize[0];
                FuelLevelInfo lev2 = mLevelsToAnalize[1];

                // sprawdz nierownosc poziomow paliwa
                if (Math.Abs(lev2.Average - lev1.Average) >= mConfig.MainParameters.ChangeThreshold)
                {
                    // sporawdz predkość
                    TimeSpan timeChange = lev2.Start - lev1.Stop;
                    float levelChange = lev2.Average - lev1.Average;
                    // The speed is in fuel units per second. MaxChangeSpeed is divided by 60, so
                    // it is per minute. For example, averages 50 and 20 with a 600 s gap give
                    // 0.05/s, which passes a MaxChangeSpeed of 6 (0.1/s). A zero gap gives an
                    // infinite speed, so the pair counts as too fast.
                    double changeSpeed = Math.Abs( levelChange / timeChange.TotalSeconds);
                    if (changeSpeed <= (mConfig.MainParameters.MaxChangeSpeed / 60.0))
                    {
                        // jest różowica poziomów paliwa i predkość zmiany nie za szybka - analizuj
                        if (!AnalizeLevels(lev1, lev2))
                            return false;

                        // Reached only after the pair transaction committed, which also marked
                        // lev1.
                        levelAnalized = true;
                    }
                }

                // przy szybkich zmianach lub braku zmiany poziomu paliwa - przejdź dalej
                if ( ! levelAnalized )
                {
                    // Pairs without a qualifying change just mark lev1 analyzed, in autocommit
                    // mode, so GetLevels will not reload it.
                    if (!MarkLevel(lev1, null))
                        return false;
                }

                // Each failure path returns before this line, so lev1 stays at the head and the
                // same pair is retried on the next Agregate call.
                mLevelsToAnalize.RemoveAt(0);
            }

            return true;
        }

        // analizuje jedną pare poziomów paliwa
        private bool AnalizeLevels( FuelLevelInfo lev1, FuelLevelInfo lev2 )
        {
            // Reading measurements, saving the change and marking lev1 share one transaction,
            // which commits only when all three succeed. A false from any step, such as no
            // measurement passing the filters in GetMeasures, rolls back and keeps the pair
            // queued.
            bool result = false;

            SqlTransaction trans = null;
            try
            {
                trans = mConnection.BeginTrans();   
                // utworz zmiane
                FuelChange change = new FuelChange( mConfig.MainParameters.ChangePoints );
                change.SetLevels(lev1, lev2);
                change.SetParameters( mConfig );

                // pobierz pomiary
                if (GetMeasures(change, trans))
                {
                    // poszukaj ewentualnej zmiany
                    if (AnalizeAndSave(change, trans))
                    {
                        // oznacz poziom jako przeanalizowany
                        if (MarkLevel(lev1, trans))
                        {                            
                            trans.Commit(); trans = null;
                            result = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogMgr.Log(LogMgr.LogLevel.Error, e);
                result = false;
            }
            finally
            {
                // wycofanie niezatwierdzonej transakcji
                if (trans != null)
                    trans.Rollback();
            }

            return result;
        }

        // pobiera pomiary paliwa i kontrolne jeżeli takowe konfigurowano
        private bool GetMeasures(FuelChange change, SqlTransaction trans)
        {
            bool result = true;
            SqlDataReader dataReader = null;
            try
            {
                List<ValueBinary> dataMove = null;
                List<ValueBinary> dataWork = null;

                SqlCommand command;

                bool noMoveParam = false;
                bool noWorkParam = false;
                
                // With AvgPeripheral on, the fuel and move window widens by AvgPerSeconds on each
                // side. For example, 30 adds 30 s before the start and 30 s after the stop. Work
                // data always uses the unwidened change span.
                DateTime modChangeStart = change.Start;
                DateTime modChangeStop = change.Stop;

                if (mConfig.MainParameters.AvgPeripheral)
                {
                    modChangeStart = modChangeStart.AddSeconds(-mConfig.MainParameters.AvgPerSeconds);
                    modChangeStop = modChangeStop.AddSeconds(mConfig.MainParameters.AvgPerSeconds);
                }

                // Binary move data comes from interval rows loaded up front. A non-binary move
                // value comes as a joined column of the fuel query instead.
                if (mConfig.MainParameters.MoveFilter.MoveParamId != 0
                    && mConfig.MainParameters.MoveFilter.MoveBinary)
                {
                    dataMove = GetBinaryData(mConfig.MainParameters.MoveFilter.MoveParamId,modChangeStart, modChangeStop, trans);
                }                

                if (mConfig.MainParameters.WorkFilter.WorkParamId != 0
                    && mConfig.MainParameters.WorkFilter.WorkBinary)
                {
                    dataWork = GetBinaryData(mConfig.MainParameters.WorkFilter.WorkParamId, change.Start, change.Stop, trans);
                }

                command = mConnection.CreateCommand(trans);
                // The query's optional columns appear in the order voltage, move, work. arCurr
                // below walks them in that same order.
                command.CommandText = GetFuelMeasChangeQuery();
                command.Parameters.Add("@start", SqlDbType.DateTime).Value = modChangeStart;
                command.Parameters.Add("@stop", SqlDbType.DateTime).Value = modChangeStop;


                dataReader = command.ExecuteReader();
                while (dataReader.Read())
                {
                    // arCurr is a column cursor starting after time (0) and fuel (1). Each
                    // optional column present moves it on by one.
                    int arCurr = 2;
                    FuelMeasure meas = new FuelMeasure();
                    meas.Stamp = dataReader.GetDateTime(0);
                    meas.Fuel = dataReader.GetFloat(1);

                    if (mConfig.MainParameters.PowerFilter.VoltageId != 0)
                    {
                        meas.Voltage = dataReader.GetFloat(arCurr++);
                    }
                    else
                    {
                        meas.Voltage = 0.0f;
                    }

                    if (mConfig.MainParameters.MoveFilter.MoveParamId != 0)
                    {
                        // select [move]
                        if (!mConfig.MainParameters.MoveFilter.MoveBinary)
                        {
                            // A non-binary move value counts as moving only when it is strictly
                            // greater than MoveValue.
                            meas.Move = (dataReader.GetFloat(arCurr++) > mConfig.MainParameters.MoveFilter.MoveValue) ? true : false;
                        }
                        else
                        {
                            bool moveState = false;
                            // Binary move state comes from the first interval whose start and stop
                            // bounds both include the stamp. If no interval covers the stamp, Move
                            // is not assigned for this reading.
                            foreach (ValueBinary val in dataMove)
                            {
                                if (meas.Stamp >= val.Start && meas.Stamp <= val.Stop)
                                {
                                    moveState = true;
                                    meas.Move = val.State;
                                    break;
                                }
                            }

                            if (!moveState)
                            {
                                // noMoveParam limits the missing-interval warning to one per
                                // GetMeasures call, however many readings lack coverage.
                                if (!noMoveParam)
                                {
                                    LogMgr.Log(LogMgr.LogLevel.Warning,
                                    "FuelAgregation: Brak pomiarów ruchu ({4}) dla obiektu {0}:ID={1} z przedziału czasu: {2} - {3}",
                                    mBaseName, mMeasureObjID, modChangeStart, modChangeStop, mConfig.MainParameters.MoveFilter.MoveParamId);
                                    noMoveParam = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        meas.Move = false;
                    }

                    // Work state is set only for readings inside the unwidened change span.
                    // Readings in the widened margins get false.
                    if (mConfig.MainParameters.WorkFilter.WorkParamId != 0
                        && meas.Stamp >= change.Start && meas.Stamp <= change.Stop)
                    {
                        // select [work]
                        if (!mConfig.MainParameters.WorkFilter.WorkBinary)
                        {
                            // When move is binary or off, no move column exists, so arCurr already
                            // points at the work column.
                            meas.Work = (dataReader.GetFloat(arCurr++) > mConfig.MainParameters.WorkFilter.WorkValue) ? true : false;
                        }
                        else
                        {
                            bool workState = false;
                            // Binary work state uses the same first-covering-interval rule as
                            // move, with its own once-per-call warning.
                            foreach (ValueBinary val in dataWork)
                            {
                                if (meas.Stamp >= val.Start && meas.Stamp <= val.Stop)
                                {
                                    workState = true;
                                    meas.Work = val.State;
                                    break;
                                }
                            }

                            if (!workState)
                            {
                                if (!noWorkParam)
                                {
                                    LogMgr.Log(LogMgr.LogLevel.Warning,
                                    "FuelAgregation: Brak pomiarów pracy ({4}) dla obiektu {0}:ID={1} z przedziału czasu: {2} - {3}",
                                    mBaseName, mMeasureObjID, modChangeStart, modChangeStop, mConfig.MainParameters.WorkFilter.WorkParamId);
                                    noWorkParam = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        meas.Work = false;
                    }

                    // filtrowanie po poziomie zasilania
                    if ( mConfig.MainParameters.PowerFilter.VoltageId == 0
                        || meas.Voltage >= mConfig.MainParameters.PowerFilter.VoltageLevel)
                    {
                        // Only readings passing the voltage filter reach the FuelChange. Move and
                        // work were still computed for readings that are then dropped.
                        change.AddMeasure(meas);
                    }
                }
                // The reader is closed explicitly because later commands in the same transaction
                // need the connection free.
                dataReader.Close(); dataReader = null;
            }
            catch (SqlException exc)
            {
                LogMgr.Log(LogMgr.LogLevel.Error, exc);
                result = false;
            }
            finally
            {
                if (dataReader != null)
                    dataReader.Close();
            }

            // w poziomie nie było niewyłączonych pomiarów
            if (change.PointsCnt == 0)
                result = false;

            // The result is false either after a logged SqlException or when no reading was added
            // to the change.
            return result;
        }

        // pobierz binarne dane danego parametru od-do
        private List<ValueBinary> GetBinaryData(int binId, DateTime start, DateTime stop, SqlTransaction trans)
        {            
            // Returns a list, possibly empty, of intervals overlapping the window. After a logged
            // SqlException it returns null instead.
            List<ValueBinary> data = null;
            SqlDataReader dataReader = null;
            try
            {
                SqlCommand command = mConnection.CreateCommand( trans );
                command.CommandText = GetBinaryQuery();
                command.Parameters.Add("@binId", SqlDbType.Int).Value = binId;
                command.Parameters.Add("@start", SqlDbType.DateTime).Value = start;
                command.Parameters.Add("@stop", SqlDbType.DateTime).Value = stop;

                dataReader = command.ExecuteReader();
                data = new List<ValueBinary>();
                while (dataReader.Read())
                {
                    ValueBinary val = new ValueBinary();
                    val.Start = dataReader.GetDateTime(0);
                    val.Stop = dataReader.GetDateTime(1);
                    // Each row gives the interval bounds and the binary state held during that
                    // interval.
                    val.State = dataReader.GetBoolean(2);
                    data.Add(val);
                }
            }
            catch (SqlException exc)
            {
                LogMgr.Log(LogMgr.LogLevel.Error, exc);
                data = null;
            }
            finally
            {
                if (dataReader != null)
                    dataReader.Close();
            }

            return data;
        }

        // tworzy opisy zmian, i weryfikuje zmiany, ponadto zapisuje je do bazy
        private bool AnalizeAndSave(FuelChange change, SqlTransaction trans)
        {
            // Returns true without writing anything when Analize finds no change, so the caller
            // still marks the first level analyzed. Any exception is logged and turns into false,
            // rolling back the caller's transaction.
            bool result = true;
            try
            {
                // analiza
                if (!change.Analize())
                    return result; // zmiana nie została znaleziona

                // Position lookup runs first so latitude and longitude, if found, go into the
                // FuelChange row.
                GetNearestPosition(change, trans);
                // zapis do bazy:
                FuelObjIndex index = mIndex as FuelObjIndex;
                SqlCommand command = mConnection.CreateCommand( trans );

                // wpis do tabeli FuelChange
                command.CommandType = System.Data.CommandType.StoredProcedure;
                command.CommandText = "[" + mBaseName + "].[dbo].addFuelChange";
                command.Parameters.Add("@idFuelChange", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                command.Parameters.Add("@idMeasureObject", SqlDbType.Int).Value = mMeasureObjID;
                command.Parameters.Add("@idFuelAgregation", SqlDbType.Int).Value = index.Index;
                command.Parameters.Add("@idFuelLevelStart", SqlDbType.Int).Value = change.LevelStart.LevelID;
                command.Parameters.Add("@idFuelLevelStop", SqlDbType.Int).Value = change.LevelEnd.LevelID;
                // The AcceptFuelChange value is cast to a byte to fit the tinyint column.
                command.Parameters.Add("@accepted", SqlDbType.TinyInt).Value = (byte)change.Accepted;
                command.Parameters.Add("@algoritmVer", SqlDbType.TinyInt).Value = (byte)AlgVersion;
                if (change.Latitude.HasValue && change.Longitude.HasValue)
                {
                    command.Parameters.Add("@latitude", SqlDbType.Float).Value = change.Latitude.Value;
                    command.Parameters.Add("@longitude", SqlDbType.Float).Value = change.Longitude.Value;
                }
                else
                {
                    // SqlDouble.Null stores a database NULL when either coordinate is missing.
                    command.Parameters.Add("@latitude", SqlDbType.Float).Value = SqlDouble.Null;
                    command.Parameters.Add("@longitude", SqlDbType.Float).Value = SqlDouble.Null;
                }

                command.ExecuteNonQuery();
                // The id returned by addFuelChange becomes the foreign key for every line and
                // description written below.
                change.ChangeID = (int)command.Parameters[0].Value;
                
                // wpis do tabel FuelLine                
                command = mConnection.CreateCommand( trans );
                command.CommandType = System.Data.CommandType.StoredProcedure;
                command.CommandText = "[" + mBaseName + "].[dbo].addFuelLine";
                command.Parameters.Add("@idFuelLine", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                command.Parameters.Add("@idFuelChange", SqlDbType.Int).Value = change.ChangeID;
                command.Parameters.Add("@start", SqlDbType.DateTime);
                command.Parameters.Add("@stop", SqlDbType.DateTime);
                command.Parameters.Add("@startLevel", SqlDbType.Real);
                command.Parameters.Add("@stopLevel", SqlDbType.Real);
                command.Parameters.Add("@filters", SqlDbType.TinyInt);
                command.Parameters.Add("@pointCnt", SqlDbType.Int);                
                command.Parameters.Add("@move", SqlDbType.Bit).Value = true;
                foreach (FuelLineInfo line in change.Lines)
                {
                    command.Parameters[2].Value = line.Start;
                    command.Parameters[3].Value = line.Stop;
                    command.Parameters[4].Value = line.StartLevel;
                    command.Parameters[5].Value = line.StopLevel;
                    command.Parameters[6].Value = (byte)line.Filters;
                    // The point count stored is the number of measures attached to the line.
                    command.Parameters[7].Value = line.Measures.Count;

                    command.ExecuteNonQuery();
                }

                command.Parameters[8].Value = false;
                foreach (FuelLineInfo line in change.LinesNoMove)
                {
                    command.Parameters[2].Value = line.Start;
                    command.Parameters[3].Value = line.Stop;
                    command.Parameters[4].Value = line.StartLevel;
                    command.Parameters[5].Value = line.StopLevel;
                    command.Parameters[6].Value = (byte)line.Filters;
                    command.Parameters[7].Value = line.Measures.Count;

                    command.ExecuteNonQuery();
                }

                // wpis do tabeli FuelChangeDesc                
                command = mConnection.CreateCommand( trans );
                command.CommandType = System.Data.CommandType.StoredProcedure;
                command.CommandText = "[" + mBaseName + "].[dbo].addFuelChangeDesc";
                command.Parameters.Add("@idFuelChangeDesc", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                command.Parameters.Add("@idFuelChange", SqlDbType.Int).Value = change.ChangeID;
                command.Parameters.Add("@start", SqlDbType.DateTime);
                command.Parameters.Add("@stop", SqlDbType.DateTime);
                command.Parameters.Add("@changeVal", SqlDbType.Real);
                command.Parameters.Add("@valRate", SqlDbType.Real);
                command.Parameters.Add("@sdValRate", SqlDbType.Real);
                command.Parameters.Add("@accepted", SqlDbType.TinyInt);
                command.Parameters.Add("@best", SqlDbType.Bit);
                command.Parameters.Add("@move", SqlDbType.Bit);
                
                // When the description has no detected start or stop, the times fall back to the
                // gap between the levels: LevelStart.Stop and LevelEnd.Start.
                ChangeDescription desc = change.DescWidthMove;
                if (desc.StartTime.HasValue)
                    command.Parameters[2].Value = desc.StartTime.Value;
                else
                    command.Parameters[2].Value = change.LevelStart.Stop;

                if (desc.StopTime.HasValue)
                    command.Parameters[3].Value = desc.StopTime.Value;
                else
                    command.Parameters[3].Value = change.LevelEnd.Start;

                command.Parameters[4].Value = desc.ChangeValue;
                command.Parameters[5].Value = desc.AcceptedLinesRate;
                command.Parameters[6].Value = desc.SDLinesRate;
                command.Parameters[7].Value = (byte)desc.Accepted;
                command.Parameters[8].Value = desc.Best;
                // @move true marks this row as the with-move description. The second execution
                // below stores the no-move one with false.
                command.Parameters[9].Value = true;

                // The same command, with the same parameter objects, is executed twice: once per
                // description variant.
                command.ExecuteNonQuery();

                desc = change.DescNoMove;
                if (desc.StartTime.HasValue)
                    command.Parameters[2].Value = desc.StartTime.Value;
                else
                    command.Parameters[2].Value = change.LevelStart.Stop;

                if (desc.StopTime.HasValue)
                    command.Parameters[3].Value = desc.StopTime.Value;
                else
                    command.Parameters[3].Value = change.LevelEnd.Start;

                command.Parameters[4].Value = desc.ChangeValue;
                command.Parameters[5].Value = desc.AcceptedLinesRate;
                command.Parameters[6].Value = desc.SDLinesRate;
                command.Parameters[7].Value = (byte)desc.Accepted;
                command.Parameters[8].Value = desc.Best;
                command.Parameters[9].Value = false;

                command.ExecuteNonQuery();

                // wyślij informację do localbase o znalezionej zmianie
                if (change.Accepted != AcceptFuelChange.NoRefill)
                {
                    // Every change not classed as NoRefill is counted as accepted and reported.
                    // NoRefill changes are still stored, and only counted as discarded.
                    mChangeAccepted++;
                    SendChangeData(change);
                }
                else
                {
                    mChangeDiscard++;
                }
            }
            catch (Exception exc)
            {
                LogMgr.Log(LogMgr.LogLevel.Error, exc);
                result = false;
            }

            return result;
        }

        // wysyłanie informacji do modułów LocalBase o zmianie
        private void SendChangeData(FuelChange change)
        {
            // With no message manager set, change notifications are skipped and only database rows
            // record the change.
            if (mMsgManager == null) // moduł LocalBase, niebędzie podpięty w SrvSam
                return;

            FuelChangeData changeData = new FuelChangeData();
            changeData.DBName = mBaseName;
            changeData.IdMO = mMeasureObjID;
            // The value and time reported come from the description flagged Best. The with-move
            // variant is used when its Best is true, otherwise the no-move variant.
            changeData.Value = (change.DescWidthMove.Best) ?
                                        change.DescWidthMove.ChangeValue :
                                        change.DescNoMove.ChangeValue;
            

            if (change.DescWidthMove.Best)
            {
                if (change.DescWidthMove.StartTime.HasValue)
                    changeData.ChangeTime = change.DescWidthMove.StartTime.Value;
                else
                    changeData.ChangeTime = change.LevelStart.Stop;
            }
            else
            {
                if (change.DescNoMove.StartTime.HasValue)
                    changeData.ChangeTime = change.DescNoMove.StartTime.Value;
                else
                    changeData.ChangeTime = change.LevelStart.Stop;
            }

            
            // Coordinates are copied only when both exist. Otherwise the message keeps whatever
            // defaults FuelChangeData has.
            if (change.Latitude != null && change.Longitude != null)
            {
                changeData.Latitude = change.Latitude;
                changeData.Longitude = change.Longitude;
            }
            // The notification goes to every module of type Alerts, carrying the database, measure
            // object, value, time and position.
            mMsgManager.SendToModuleType(ModuleType.Alerts, Msg.FuelChange, changeData);
        }

        // Pobieranie najbliżej na czasie pozycji do wyszukanego tankowania
        private void GetNearestPosition(FuelChange change, SqlTransaction trans)
        {
            SqlDataReader dataReader = null;
            try
            {
                SqlCommand command;
                // Cached once. The location parameter type is embedded as a number, and rows with
                // latitude or longitude of 360 or more are left out. Ordering by time with TOP 1
                // picks the earliest position in the window.
                if (mNearestPosQuery == "")
                {
                    mNearestPosQuery = "select top 1 pos.time, pos.latitude, pos.longitude " 
                        + "  from [" + mBaseName + "].[dbo].ValuesLocation pos, [" + mBaseName + "].[dbo].Parameters p "
                        + "  where pos.idParameter = p.idParameter "
                        + "    and p.idParamType = " + ((int)ParamTypes.Location).ToString("D")
                        + "   and p.idMeasureObject = @idMeasObj "
                        + "    and pos.time >= @start "
                        + "    and pos.time <= @stop "
                        + "    and pos.latitude < 360 and longitude < 360 "
                        + "  order by pos.time";
                }
                command = mConnection.CreateCommand(trans);
                command.CommandText = mNearestPosQuery;
                command.Parameters.Add("@idMeasObj", SqlDbType.Int).Value = mMeasureObjID;

                // brak wykrytego czasu - na znalezionym przedziale
                if (change.DescWidthMove.Best)
                {
                    if (change.DescWidthMove.StartTime.HasValue)
                        command.Parameters.Add("@start", SqlDbType.DateTime).Value = change.DescWidthMove.StartTime.Value;
                    else
                        command.Parameters.Add("@start", SqlDbType.DateTime).Value = change.Start;

                    if (change.DescWidthMove.StopTime.HasValue)
                        command.Parameters.Add("@stop", SqlDbType.DateTime).Value = change.DescWidthMove.StopTime.Value;
                    else
                        command.Parameters.Add("@stop", SqlDbType.DateTime).Value = change.Stop;

                }
                else
                {
                    if (change.DescNoMove.StartTime.HasValue)
                        command.Parameters.Add("@start", SqlDbType.DateTime).Value = change.DescNoMove.StartTime.Value;
                    else
                        command.Parameters.Add("@start", SqlDbType.DateTime).Value = change.Start;

                    if (change.DescNoMove.StopTime.HasValue)
                        command.Parameters.Add("@stop", SqlDbType.DateTime).Value = change.DescNoMove.StopTime.Value;
                    else
                        command.Parameters.Add("@stop", SqlDbType.DateTime).Value = change.Stop;

                }

                dataReader = command.ExecuteReader();
                // With no row found, Latitude and Longitude keep their prior values. A
                // SqlException is only logged, so the change is still saved.
                if (dataReader.Read())
                {
                    change.Latitude = dataReader.GetDouble(1);
                    change.Longitude = dataReader.GetDouble(2);
                }
                dataReader.Close(); dataReader = null;
            }
            catch (SqlException exc)
            {
                LogMgr.Log(LogMgr.LogLevel.Error, exc);
            }
            finally
            {
                if (dataReader != null)
                    dataReader.Close();
            }
        }

        // Zaznacz w bazie analizowane poziomy paliwa, wykluczone pzy wyszukiwaniu zmian
        private bool MarkLevel(FuelLevelInfo lev, SqlTransaction trans)
        {
            bool result = true;

            // Cached after the first call. The level id is always passed as the @id parameter.
            if (mFuelLevelMarkQuery == "")
            {
                mFuelLevelMarkQuery = String.Format(
                           "UPDATE [{0}].[dbo].FuelLevels SET analized = 1"
                         + " WHERE idFuelLevel = @id", mBaseName);
            }
            
            try
            {
                SqlCommand command;

                // Without a transaction the UPDATE commits on its own. Inside AnalizeLevels(lev1,
                // lev2) it joins the pair transaction and is rolled back with it.
                if (trans == null)
                    command = mConnection.CreateCommand();
                else
                    command = mConnection.CreateCommand(trans);

                command.CommandText = mFuelLevelMarkQuery;
                command.Parameters.Add("@id", SqlDbType.Int).Value = lev.LevelID;

                command.ExecuteNonQuery();
            }
            catch (SqlException exc)
            {
                LogMgr.Log(LogMgr.LogLevel.Error, exc);
                result = false;
            }

            return result;
        }

        // pobierze czas ostatniego poziomu paliwa
        private DateTime? GetLastPoint()
        {
            // Runs without a transaction. A SqlException thrown here is caught by FindLevels'
            // handler, since FindLevels calls this inside its try block.
            SqlCommand command = mConnection.CreateCommand();
            command.CommandText = GetLastPointQuery();

            object result = command.ExecuteScalar();
            // MAX over no rows yields DBNull, which is not a DateTime, so the method then returns
            // null.
            if( result != null && result is DateTime )
            {
                return (DateTime?)result;
            }
            return null;
        }

        // zwraca zapytanie pobierające ostatni punkt czasowy z poziomu paliwa - FuelLevels
        private string GetLastPointQuery()
        {
            if (mLastPointQuery != "")
                return mLastPointQuery;

            FuelObjIndex index = mIndex as FuelObjIndex;
            // Takes the latest stop over all saved levels of this aggregation, analyzed or not.
            mLastPointQuery = String.Format("SELECT MAX(fl.stop)"
                            + " FROM [{0}].[dbo].FuelLevels fl"
                            + " WHERE fl.idFuelAgregation = {1}", mBaseName, index.Index);

            return mLastPointQuery;
        }

        // zwraca zapytanie o pomiary poziomu do wyszukania poziomów
        private string GetFuelMeasLevelQuery() 
        {
            if (mFuelMeasLevelQuery == "")
            {
                // The TOP count is fixed when the string is built, which is why SetPointsCnt
                // clears this cache.
                String query = "SELECT TOP " + mPointsCnt.ToString() + " f.time, f.value as fuel";
                String from = " FROM [" + mBaseName + "].[dbo].ValuesFuel f";
                String where = " WHERE f.idParameter = " + mFuelID.ToString();

                // zasilanie
                if (mConfig.MainParameters.PowerFilter.VoltageId != 0)
                {
                    query += ", v.value as voltage";
                    // The join requires a voltage row with exactly the same time, so fuel readings
                    // without a matching voltage row never appear.
                    from += ", [" + mBaseName + "].[dbo].ValuesVoltage v";
                    where += " AND v.idParameter = " + mConfig.MainParameters.PowerFilter.VoltageId.ToString()
                        + " AND v.time = f.time";
                }

                mFuelMeasLevelQuery = query + from + where;
            }

            // The suffix is added on every call rather than cached, because it depends on
            // mLastPoint. ORDER BY time makes TOP return the earliest rows after the resume point.
            if( mLastPoint.HasValue )
                return mFuelMeasLevelQuery + " AND f.time > @fromTime ORDER BY f.time";
            else
                return mFuelMeasLevelQuery + " ORDER BY f.time";
        }

        // zwraca zapytanie do pobrania niezanalizowanych poziomów
        private string GetFuelLevelQuery() 
        {
            if (mFuelLevelQuery == "")
            {
                FuelObjIndex index = mIndex as FuelObjIndex;
                // Only levels not yet marked analized are returned, ordered by start so the queue
                // stays chronological.
                mFuelLevelQuery = String.Format("SELECT l.idFuelLevel, l.start, l.stop, l.average, l.delta"
                                            + " FROM [{0}].[dbo].FuelLevels l"
                                            + " WHERE l.idFuelAgregation = {1} AND l.analized = 0"
                                            + " ORDER BY l.start", mBaseName, index.Index);
            }

            return mFuelLevelQuery;
        }

        // zwraca query do pobrania pomiarow paliwa
        private string GetFuelMeasChangeQuery()
        {
            if (mFuelMeasChangeQuery == "")
            {
                // Time and fuel are always columns 0 and 1. GetMeasures reads every further column
                // by position, so the order of the blocks below must match its reading order.
                String query = "SELECT f.time, f.value as fuel";
                String from = " FROM [" + mBaseName + "].[dbo].ValuesFuel f";
                String where = " WHERE f.idParameter = " + mFuelID.ToString();

                if (mConfig.MainParameters.PowerFilter.VoltageId != 0)
                {
                    query += ", v.value as voltage";
                    from += ", [" + mBaseName + "].[dbo].ValuesVoltage v";
                    where += " AND v.idParameter = " + mConfig.MainParameters.PowerFilter.VoltageId.ToString()
                        + " AND v.time = f.time";
                }

                if (mConfig.MainParameters.MoveFilter.MoveParamId != 0 &&
                    !mConfig.MainParameters.MoveFilter.MoveBinary)
                {
                    query += ", s.value as move";
                    // Each joined table must have a row at the exact fuel timestamp, so fuel
                    // readings missing any joined value drop out of the window.
                    from += ", [" + mBaseName + "].[dbo]." + GetTable(mConfig.MainParameters.MoveFilter.ParamType) + " s";
                    where += " AND s.idParameter = " + mConfig.MainParameters.MoveFilter.MoveParamId
                        + " AND s.time = f.time";
                }

                if (mConfig.MainParameters.WorkFilter.WorkParamId != 0 &&
                    !mConfig.MainParameters.WorkFilter.WorkBinary)
                {
                    query += ", w.value as move";
                    from += ", [" + mBaseName + "].[dbo]." + GetTable(mConfig.MainParameters.WorkFilter.ParamType) + " w";
                    where += " AND w.idParameter = " + mConfig.MainParameters.WorkFilter.WorkParamId
                        + " AND w.time = f.time";
                }

                where += " AND f.time >= @start AND f.time <= @stop ORDER BY f.time";

                mFuelMeasChangeQuery = query + from + where;
            }

            return mFuelMeasChangeQuery;
        }

        // zwraca nazwę tabeli z wartościami danego typu parametru
        private string GetTable(ParamTypes type)
        {
            // Several parameter types share a table. For example, Ignition, EngineWork, Binary and
            // BinaryInput all map to ValuesBinary.
            switch (type)
            {
                case ParamTypes.AnalogInput:
                    return "ValuesAnalog";
                case ParamTypes.Analog:
                    return "ValuesAnalog";
                case ParamTypes.Binary:
                    return "ValuesBinary";
                case ParamTypes.Rotation:
                    return "ValuesRotation";
                case ParamTypes.Ignition:
                    return "ValuesBinary";
                case ParamTypes.Move:
                    return "ValuesMove";
                case ParamTypes.EngineWork:
                    return "ValuesBinary";
                case ParamTypes.BinaryInput:
                    return "ValuesBinary";
                case ParamTypes.Pressure:
                    return "ValuesPressure";
                case ParamTypes.Speed:
                    return "ValuesSpeed";
                case ParamTypes.Temperature:
                    return "ValuesTemperature";
                case ParamTypes.Voltage:
                    return "ValuesVoltage";
                default:
                    // An unlisted type throws while the change query is built. The exception
                    // reaches the handler in AnalizeLevels(lev1, lev2), which logs it and rolls
                    // back.
                    throw new Exception("Not suported move param type.");
            }
        }

        // zwraca query do pobierania danych binarnych
        private string GetBinaryQuery()
        {
            if (mBinaryQuery == "")
            {
                // Selects intervals overlapping the window: an interval qualifies when it ends at
                // or after @start and begins at or before @stop. For example, an interval spanning
                // 09:50 to 10:05 matches a 10:00 to 10:30 window.
                mBinaryQuery = String.Format("SELECT startTime, stopTime, value"
                                            + " FROM [{0}].[dbo].ValuesBinary"
                                            + " WHERE idParameter = @binId AND stopTime >= @start AND startTime <= @stop"
                                            + " ORDER BY startTime", mBaseName);
            }

            return mBinaryQuery;
        }

        // getery i setery
        public int MeasureObjID
        {
            get
            {
                return mMeasureObjID;
            }
            set
            {
                mMeasureObjID = value;
            }
        }

        /// <summary>
        /// The value is embedded in the cached measurement queries, so it needs to be set before
        /// the first Agregate.
        /// </summary>
        public int FuelParameter
        {
            get
            {
                return mFuelID;
            }
            set
            {
                mFuelID = value;
            }
        }

        /// <summary>
        /// Read only while mLastPoint is still unset, so changing it later does not move the
        /// search.
        /// </summary>
        public DateTime Start
        {
            get
            {
                return mStart;
            }
            set
            {
                mStart = value;
            }
        }

        /// <summary>
        /// Can be changed between calls. FindLevels checks it on each reading it reads.
        /// </summary>
        public DateTime? Stop
        {
            get
            {
                return mStop;
            }
            set
            {
                mStop = value;
            }
        }

        /// <summary>
        /// Reflects only the most recent Agregate call.
        /// </summary>
        public int LevelsSaved
        {
            get
            {
                return mLevelsSaved;
            }
        }

        public int ChangeAccepted
        {
            get
            {
                return mChangeAccepted;
            }
        }

        public int ChangeDiscard
        {
            get
            {
                return mChangeDiscard;
            }
        }

        /// <summary>
        /// The setter stores the value without clearing the cached query. SetPointsCnt is the path
        /// that also clears it.
        /// </summary>
        public int PointsCnt
        {
            get
            {
                return mPointsCnt;
            }
            set
            {
                mPointsCnt = value;
            }
        }

        /// <summary>
        /// True only when the stop time has been reached and no pair is left to analyze. For
        /// example, it stays false while two levels are still queued.
        /// </summary>
        public bool AgregateEnd
        {
            get
            {
                return mAgregEnd && mLevelsToAnalize.Count <= 1;
            }
        }

        /// <summary>
        /// A null value disables SendChangeData. Setting it at any time affects changes found
        /// afterwards.
        /// </summary>
        public IMsgManager MsgManager
        {
            set
            {
                mMsgManager = value;
            }
            get
            {
                return mMsgManager;
            }
        }
    }
}
