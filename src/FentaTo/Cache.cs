/*
 * Holds in-memory dictionaries of records keyed by their Index, filled from SQL Server and then
 * kept current from a change log, with an optional binary file copy of each dictionary. CacheMngr
 * keeps caches by their own index under one lock; GetCache and Refresh call each cache's Refresh,
 * which in SqlLogCache does a full load the first time (or on RefreshAll) and otherwise applies
 * the rows returned by the refresh query since the last refresh time. BaseCache owns the shared
 * state (mItemsColl, mInit, mLastRefTime) that the SQL loads, the file load and the lookups all
 * read or write. Cached types must derive from BaseCacheObj and have a public parameterless
 * constructor, since every load creates them through Activator and casts them to read Index.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;

using Logs = FentaTo.Log.Logs;

namespace FentaTo
{
    #region SqlLogCache
    /// <summary>
    /// Кэш для построения списка объектов из таблицы с дополнительно записью
    /// идентификаторов модификации и удаления записей.
    /// </summary>
    public class SqlLogCache<TCacheObject> : BaseCache<TCacheObject>, ISqlCache
        where TCacheObject : class
    {
        #region Delegates
        /// <summary>
        /// The three events tell subscribers about changes applied by an incremental refresh only;
        /// a full load raises none of them.
        /// </summary>
        public delegate void AddRecord(TCacheObject rec);
        public delegate void DelRecord(int indx);
        public delegate void ModRecord(TCacheObject rec);

        public event AddRecord  AddEvent;
        public event DelRecord  DelEvent;
        public event ModRecord  ModEvent;
        #endregion


        #region Member variables
        /// <summary>
        /// Stored unchecked by the constructor, so it may start as null; the setter goes through
        /// SetConnection, which rejects null.
        /// </summary>
        protected SqlConnection mConnection;

        /// <summary>
        /// Full-load query, run as is; each row it returns is handed to Translate.
        /// </summary>
        string mSqlSelStr;
        string mSqlRefStr;
        #endregion

        #region Properties
        public string SqlInitString { get { return mSqlSelStr; } }
        public string SqlRefreshString { get { return mSqlRefStr; } }
        public SqlConnection Connection { get { return mConnection; } set { SetConnection(value); } }
        #endregion

        #region Constructors
        /// <summary>
        /// Both SQL strings are required, and an empty one throws ArgumentException at once; the
        /// index becomes the key under which CacheMngr stores this cache.
        /// </summary>
        public SqlLogCache( int index, SqlConnection connection, string sqlSelStr, string sqlRefStr ) : 
            base( index )
        {
            if (String.IsNullOrEmpty(sqlRefStr) || String.IsNullOrEmpty(sqlSelStr))
            {
                throw new ArgumentException("SQL strings can't be empty.");
            }

            mConnection = connection;

            mSqlSelStr = sqlSelStr;
            mSqlRefStr = sqlRefStr;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// A cache that has never been filled always gets a full load, whatever refresh says;
        /// otherwise RefreshAll reloads everything, Refresh reads only the logged changes, and any
        /// other value such as None does nothing.
        /// </summary>
        public override void Refresh(CacheRefreshType refresh)
        {
            if (!mInit || refresh == CacheRefreshType.RefreshAll)
            {
                GetAllRecords();
            }
            else if (refresh == CacheRefreshType.Refresh)
            {
                RefreshRecords();
            }
        }
        public void SetConnection(SqlConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentException("Reference to connection object is null");
            }

            mConnection = connection;
        }

        #endregion

        #region Protected
        /// <summary>
        /// Subclasses must override this to fill obj from the current reader row, including its
        /// Index; the base version throws for every row.
        /// </summary>
        protected virtual void Translate(ref TCacheObject obj, SqlDataReader rd)
        {
            throw new NotImplementedException(String.Format("Cache translate function not implemented for {0}.", ToString()));
        }
        /// <summary>
        /// Called once after each successful full load, after the transaction commits and the
        /// refresh time is stored.
        /// </summary>
        protected virtual void OnCacheInit()
        {
        }
        #endregion

        #region Private methods
        /// <summary>
        /// The server time is read inside the same transaction before the data query, so the next
        /// incremental refresh asks for changes from a moment no later than this read.
        /// </summary>
        private void GetAllRecords()
        {
            SqlTransaction tr = null;
            SqlDataReader reader = null;

            try
            {
                tr = mConnection.BeginTransaction();

                SqlCommand cmd = mConnection.CreateCommand();
                cmd.Transaction = tr;

                cmd.CommandText = "SELECT GetDate()";
                DateTime curTime = (DateTime)cmd.ExecuteScalar();

                SqlCommand refresCmd = mConnection.CreateCommand();
                refresCmd.Transaction = tr;

                refresCmd.CommandText = mSqlSelStr;
                reader = refresCmd.ExecuteReader();

                // A full reload of a loaded cache replaces its records (Add would meet every key again).
                mItemsColl.Clear();
                while (reader.Read())
                {
                    // A new object per row; Translate fills it, and its Index becomes the
                    // dictionary key, so two rows with the same index make Add throw and abort the
                    // load.
                    TCacheObject obj = Activator.CreateInstance<TCacheObject>();
                    Translate(ref obj, reader);
                    {
                        BaseCacheObj o = (object)obj as BaseCacheObj;
                        mItemsColl.Add(o.Index, obj);
                    }
                }
                reader.Close();

                tr.Commit();

                // These are set only after the commit, so a failed load leaves mInit and the old
                // refresh time unchanged and the next Refresh tries a full load again if the cache
                // was never filled.
                mInit = true;
                mLastRefTime = curTime;
                OnCacheInit();
            }
            catch (Exception ex)
            {
                // The reader is closed before Rollback because the connection can't run the
                // rollback while a reader is still open on it.
                if (reader != null)
                {
                    reader.Close();
                }
                if (tr != null)
                {
                    tr.Rollback();
                }

                Logs.Log(Logs.LogLevel.Error, ex);
                Logs.Log(Logs.LogLevel.Debug, mSqlSelStr);

                // The caller gets CacheInitException wrapping the original error, after it has
                // been logged together with the failing query.
                throw new CacheInitException(String.Format("Fail to refresh cache {0}.\r\nInternal exception msg: {1}", ToString(), ex.Message), ex);
            }
        }
        /// <summary>
        /// Applies each logged change in the order the query returns them; a later row for the same
        /// index sees the result of an earlier one.
        /// </summary>
        private void RefreshRecords()
        {
            SqlTransaction tr = null;
            SqlDataReader reader = null;
            try
            {
                tr = mConnection.BeginTransaction();

                SqlCommand cmd = mConnection.CreateCommand();
                cmd.Transaction = tr;

                cmd.CommandText = "SELECT GetDate()";
                DateTime curTime = (DateTime)cmd.ExecuteScalar();

                SqlCommand refreshCmd = mConnection.CreateCommand();
                refreshCmd.Transaction = tr;

                refreshCmd.CommandText = mSqlRefStr;
                refreshCmd.Parameters.Add("@cacheID",      System.Data.SqlDbType.Int     ).Value = Index;
                // Changes are requested from the time stored by the last successful load or
                // refresh; for a cache filled from a file that is the time saved in the file.
                refreshCmd.Parameters.Add("@refTime",      System.Data.SqlDbType.DateTime).Value = mLastRefTime;
                refreshCmd.Prepare();
                reader = refreshCmd.ExecuteReader();

                while (reader.Read())
                {
                    int index = reader.GetInt32(0);
                    ModTypes modType = (ModTypes)reader.GetInt16(1);

                    switch (modType)
                    {
                        case ModTypes.InsRecord: //Добавлен элемент
                            // An insert for an index already held is skipped without reading the
                            // row and without raising AddEvent.
                            if (!mItemsColl.ContainsKey(index))
                            {
                                TCacheObject obj = Activator.CreateInstance<TCacheObject>();
                                Translate(ref obj, reader);
                                {
                                    BaseCacheObj o = (object)obj as BaseCacheObj;
                                    mItemsColl.Add(o.Index, obj);
                                    if (AddEvent != null)
                                    {
                                        AddEvent(obj);
                                    }
                                }
                            }
                            break;
                        case ModTypes.ModRecord: //Произошли изменения в элементе
                            {
                                TCacheObject item;
                                // A modified record is updated in place through Translate and
                                // keeps its dictionary entry; a modification for an index not held
                                // is treated as an insert, so the cache still ends up with the
                                // record.
                                if (mItemsColl.TryGetValue(index, out item))
                                {
                                    Translate(ref item, reader);
                                    {
                                        if (ModEvent != null)
                                        {
                                            ModEvent(item);
                                        }
                                    }
                                }
                                else
                                {
                                    item = Activator.CreateInstance<TCacheObject>();
                                    Translate(ref item, reader);
                                    {
                                        BaseCacheObj o = (object)item as BaseCacheObj;
                                        mItemsColl.Add(o.Index, item);
                                        if (AddEvent != null)
                                        {
                                            AddEvent(item);
                                        }
                                    }
                                }
                            }
                            break;
                        case ModTypes.DelRecord: //Элемент удален
                            // Remove is a no-op for a missing index, but DelEvent still fires with
                            // that index.
                            mItemsColl.Remove(index);
                            if (DelEvent != null)
                            {
                                DelEvent(index);
                            }
                            break;
                        default:
                            // A ModTypes value other than the three handled stops the refresh; the
                            // catch below rolls back and rethrows it wrapped again in
                            // CacheRefreshException.
                            throw new CacheRefreshException(String.Format("Uknow refresh type for cache {0}!", ToString()));
                    }
                }
                reader.Close();
                tr.Commit();
                // Stored only after the commit, so a failed refresh leaves the old time and the
                // next call asks for the same changes again.
                mLastRefTime = curTime;
            }
            catch (Exception ex)
            {
                if (reader != null)
                {
                    reader.Close();
                }
                if (tr != null)
                {
                    tr.Rollback();
                }

                Logs.Log(Logs.LogLevel.Error, ex);
                Logs.Log(Logs.LogLevel.Debug, mSqlRefStr);

                throw new CacheRefreshException(String.Format("Fail to refresh cache {0}.\r\nInternal exception msg: {1}", ToString(), ex.Message), ex);
            }
        }
        #endregion
    }
    #endregion
    #region BaseCacheObj
    /// <summary>
    /// Base for every cached record: Index is the dictionary key, and Serialize and Deserialize
    /// must be overridden for SaveToFile and LoadFromFile to work, since the base versions throw.
    /// </summary>
    public class BaseCacheObj
    {
        #region Member variables
        protected int mIndex;
        #endregion
        #region Properties
        public int Index
        {
            get
            {
                return mIndex;
            }
            set
            {
                mIndex = value;
            }
        }
        #endregion
        #region Constructors
        public BaseCacheObj()
        {
        }
        #endregion
        public virtual void  Serialize(System.IO.BinaryWriter wr)
        {
          throw new NotImplementedException();
        }
        /// <summary>
        /// Should return false when the stream can't be read as this record; LoadFromFile then
        /// fails the whole load.
        /// </summary>
        public virtual bool  Deserialize(System.IO.BinaryReader br)
        {
            throw new NotImplementedException();
        }
    }
    #endregion
    #region BaseCache
    public class BaseCache<TCacheObject> : ICache
        where TCacheObject : class
    {
        #region Member variables
        /// <summary>
        /// DateTime.MinValue means the cache has no valid refresh time yet; LoadFromFile sets it
        /// back to this after a failed load.
        /// </summary>
        protected DateTime                              mLastRefTime = DateTime.MinValue;
        protected Dictionary<int, TCacheObject>         mItemsColl;
        protected bool                                  mInit;

        private   int                                   mIndex;
        #endregion

        #region Properties
        /// <summary>
        /// Получить индекс кэша
        /// </summary>
        public int Index { get { return mIndex; } }

        /// <summary>
        /// Получить время последнего обновления кэша
        /// </summary>
        public DateTime LastRefreshTime { get { return mLastRefTime; } }

        /// <summary>
        /// Dictionary.Values is a live view, so enumerating it while a refresh changes the
        /// dictionary throws InvalidOperationException.
        /// </summary>
        public Dictionary<int, TCacheObject>.ValueCollection Items { get { return mItemsColl.Values; } }
        #endregion

        #region Constructors
        public BaseCache( int index )
        {
            mIndex = index;
            mInit  = false;
            mItemsColl = new Dictionary<int, TCacheObject>();
        }
        #endregion

        #region Public functions
        /// <summary>
        /// GetItem and the indexer throw IndexOutOfRangeException for a missing index; TryGetItem
        /// returns null instead.
        /// </summary>
        public TCacheObject  GetItem( int indx )
        {
            TCacheObject sourceCache;

            if (mItemsColl.TryGetValue(indx, out sourceCache))
            {
                return sourceCache;
            }

            throw new IndexOutOfRangeException(String.Format("Index {0} don't exist in cache {1}.", indx, ToString()));
        }
        public TCacheObject  TryGetItem(int indx)
        {
            TCacheObject sourceCache;

            if (mItemsColl.TryGetValue(indx, out sourceCache))
            {
                return sourceCache;
            }

            return default(TCacheObject);
        }

        /// <summary>
        /// Проверить существует ли элемент с указанным индексом.
        /// </summary>
        public bool          Exist(int indx)
        {
            return mItemsColl.ContainsKey(indx);
        }
        /// <summary>
        /// File layout: Int32 cache index, Int64 refresh-time ticks, Int32 record count, then each
        /// record's own Serialize output. An unfilled cache writes nothing and still returns true;
        /// any error is logged and gives false.
        /// </summary>
        public bool SaveToFile( string fileName )
        {
            bool result = true;

            if (!mInit)
            {
                return result;
            }

            System.IO.FileStream    stream = null;
            System.IO.BinaryWriter  writer = null;

            try
            {
                stream = new System.IO.FileStream( fileName, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                writer = new System.IO.BinaryWriter( stream );

                writer.Write(mIndex);
                writer.Write(mLastRefTime.Ticks);
                writer.Write(mItemsColl.Count);

                foreach (var kvp in mItemsColl)
                {
                    BaseCacheObj obj = (object)kvp.Value as BaseCacheObj;
                    obj.Serialize(writer);
                }

                writer.Close();
                writer = null;

                stream.Close();
                stream = null;
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                result = false;
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
                if (stream != null)
                {
                    stream.Close();
                }
            }
            return result;
        }
        /// <summary>
        /// Example: a file written by cache 5 loaded into cache 3 fails the index check, is logged,
        /// returns false, and leaves this cache empty with no refresh time.
        /// </summary>
        public bool LoadFromFile(string fileName)
        {
            bool result = true;
            
            System.IO.FileStream    stream = null;
            System.IO.BinaryReader  reader = null;
            try
            {
                stream = new System.IO.FileStream( fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                reader = new System.IO.BinaryReader( stream );

                int index = reader.ReadInt32();
                if (index != mIndex)
                {
                    throw new Exception(String.Format("Load cache index fail {0}", mIndex));
                }

                long lastRefresh = reader.ReadInt64();
                this.mLastRefTime = new DateTime(lastRefresh);

                int count = reader.ReadInt32();
                // A file with zero records leaves mInit false, so the next Refresh does a full
                // load from SQL instead of an incremental one.
                if (count > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        TCacheObject obj = Activator.CreateInstance<TCacheObject>();
                        BaseCacheObj co = (object)obj as BaseCacheObj;

                        if (!co.Deserialize(reader))
                        {
                            throw new Exception(String.Format("Fail to load cache {0}", mIndex));
                        }

                        this.mItemsColl.Add(co.Index, obj);
                    }
                    mInit = true;
                }
                else
                {
                    mInit = false;
                }

                reader.Close();
                reader = null;

                stream.Close();
                stream = null;
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                result = false;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
                if (stream != null)
                {
                    stream.Close();
                }
            }
            
            // Any failure clears everything already added from the file, so a partial load is
            // never kept.
            if (!result)
            {
                mLastRefTime = DateTime.MinValue;
                mItemsColl.Clear();
            }
            return result;
        }
        public virtual void Refresh(CacheRefreshType refresh)
        {
            throw new NotImplementedException(String.Format("Cache refresh function not implemented for cache {0}.", ToString()));
        }
        #endregion

        #region Indexers
        public TCacheObject this[int indx]
        {
            get 
            {
                TCacheObject sourceCache;

                if (mItemsColl.TryGetValue(indx, out sourceCache))
                {
                    return sourceCache;
                }

                throw new IndexOutOfRangeException(String.Format("Index {0} don't exist in cache {1}.", indx, ToString()));
            }
        }
        #endregion
    }
    #endregion

    /// <summary>
    /// Every method except the exception throw in GetCache runs under mLocker, so refreshes
    /// triggered through the manager, including their SQL round trips and event handlers, run one
    /// at a time.
    /// </summary>
    public class CacheMngr
    {
        private Dictionary<int, ICache>                     mCacheColl;
        private object                                      mLocker;

        public CacheMngr()
        {
            mCacheColl = new Dictionary<int, ICache>();
            mLocker = new object();
        }
        /// <summary>
        /// Hands the connection to every SQL cache held.
        /// </summary>
        public void SetConnection(SqlConnection connection)
        {
            lock( mLocker )
            {
                // Caches that are not ISqlCache are skipped; a null connection makes the first SQL
                // cache throw, leaving caches already visited with the new connection.
                foreach (ICache cache in mCacheColl.Values)
                    (cache as ISqlCache)?.SetConnection(connection);
            }
        }
        public bool CacheExist(int cacheNdx)
        {
            lock( mLocker )
            {
                return mCacheColl.ContainsKey(cacheNdx);
            }
        }
        /// <summary>
        /// The plain lookup always runs an incremental refresh, so each call may query the
        /// database.
        /// </summary>
        public ICache GetCache(int cacheNdx)
        {
            return GetCache(cacheNdx, CacheRefreshType.Refresh);
        }
        public ICache GetCache(int cacheNdx, CacheRefreshType refresh)
        {
            ICache cache = null;

            lock( mLocker )
            {
                if (mCacheColl.TryGetValue(cacheNdx, out cache))
                {
                    if (refresh != CacheRefreshType.None)
                    {
                        cache.Refresh(refresh);
                    }
                    return cache;
                }
            }

            // Thrown after the lock is released; a cache index that was never added always ends
            // here.
            throw new CacheNotExistException(String.Format("Cache object of index {0} not found!", cacheNdx));
        }
        public void Refresh()
        {
            lock (mLocker)
            {
                foreach (ICache cache in mCacheColl.Values)
                {
                    cache.Refresh(CacheRefreshType.Refresh);
                }
            }
        }

        public void AddCache( ICache cache )
        {
            lock( mLocker )
            {
                // Dictionary.Add throws ArgumentException if a cache with the same Index is
                // already registered.
                mCacheColl.Add( cache.Index, cache );
            }
        }

        /// <summary>
        /// A record of the cache cacheNdx was added, changed or deleted elsewhere (the server's
        /// card-file message; modType is the sender's ModTypes): the cache reads the logged changes
        /// now. Unknown caches are ignored.
        /// </summary>
        public void SetRefreshMsg(int cacheNdx, Enum modType, int recordId)
        {
            lock (mLocker)
            {
                ICache cache;
                if (mCacheColl.TryGetValue(cacheNdx, out cache))
                    cache.Refresh(CacheRefreshType.Refresh);
            }
        }

    }
}
