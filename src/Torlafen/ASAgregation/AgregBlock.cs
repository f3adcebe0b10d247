/*
 * Runs aggregation over a list of objects, one step per call of LoopOperations on the ThreadBase
 * loop: each call moves mLastIndex past objects that cannot aggregate yet, aggregates at most one,
 * and removes it if Agregate returns false. Each time mLastIndex is back at 0, RefreshObjects may
 * reload the object list from every matching database, at most once per 15 minutes, through
 * abstract hooks that subclasses implement. Objects are dropped by mark and sweep: the Marker flag
 * is set on each object to drop, and FreeAgregObj then removes marked objects from both the main
 * list and the priority list. Public calls from other threads and the loop body all take Locker,
 * because they share mAgregObj and mLastIndex.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;
using Torlafen.SrvTools;
using Torlafen.CliSrvComm;
using Torlafen.Threads;

namespace Torlafen.ASAgregation
{
  abstract class AgregBlock : ThreadBase
  {
    protected IMsgManager mMsgManager;
    protected ConnectionMngr mConnection;

    protected List<AgregMeasObj> mAgregObj;

    private List<string> mDBList;

    /// <summary>
    /// Starts at the current time, so the first refresh runs as soon as the loop first reaches
    /// index 0.
    /// </summary>
    private DateTime mNextRefreshObj = DateTime.Now;
    /// <summary>
    /// Index of the next object to aggregate; a value of 0 starts a new pass and lets
    /// RefreshObjects run.
    /// </summary>
    private int mLastIndex;
    /// <summary>
    /// Largest skip run seen so far. Starting at 1 means a single skipped object is never logged.
    /// </summary>
    private int mMaxSkiped = 1;
    private int mObjectDelay;

    /// <summary>
    /// Compared by exact string match against database names, which GetDBList upper-cases, so only
    /// upper-case entries can match.
    /// </summary>
    private List<string> mPriorityDB = new List<string>();

    /// <summary>
    /// Objects created from databases in mPriorityDB; FreeAgregObj drops marked objects here as
    /// well as from mAgregObj.
    /// </summary>
    private List<AgregMeasObj> mPriorityObj = new List<AgregMeasObj>();
    private int mPrioQueueLevel = 3;

    private AggStats mStats = null;
    /// <summary>
    /// Start of the current pass; when the index wraps, the time since then goes into mStats.
    /// </summary>
    private DateTime mLoopTime = DateTime.Now;

    public AgregBlock(IMsgManager msgManager, string connStr)
    {
      base.SetLogingObject(LogBridge.GetLogObject());

      mMsgManager = msgManager;

      mAgregObj = new List<AgregMeasObj>();
      mDBList = new List<string>();

      mConnection = new ConnectionMngr(connStr, ToString());

      mLastIndex = 0;
      mObjectDelay = 1;
    }

    public override void Init()
    {
      LogMgr.Log(LogMgr.LogLevel.Information, "{0}: Start", ToString());
      base.Init();
    }

    public override void Dispose()
    {
      base.Dispose();
      if (mConnection != null)
      {
        mConnection.Dispose();
        mConnection = null;
      }
      if (mStats != null)
      {
        mStats.Stop();
        mStats = null;
      }

      LogMgr.Log(LogMgr.LogLevel.Information, "{0}: Stop", ToString());
    }

    /// <summary>
    /// Upper-cases baseName because stored names come upper-cased from GetDBList. Each match is
    /// freed from the given time and then removed from the list. It is created again only when a
    /// later RefreshObjects reads it from the database.
    /// </summary>
    public void Recalculate(string baseName, int idParameter, DateTime from, int idDBUser)
    {
      lock (Locker)
      {
        foreach (AgregMeasObj amo in mAgregObj)
        {
          if (amo.BaseName == baseName.ToUpper() && amo.UsingParameter(idParameter))
          {
            amo.FreeData(from, idDBUser);
            amo.Marker = true;
          }
        }
        FreeAgregObj();

        // Removal can shrink the list below the index. Resetting to 0 keeps the index in range and
        // also makes the next loop try a refresh.
        if (mAgregObj.Count <= mLastIndex)
          mLastIndex = 0;
      }
    }

    /// <summary>
    /// Handles only the first object whose HaveID matches, because of the break.
    /// </summary>
    public void RecalculateByID(string baseName, int aggID, DateTime from, int idDBUser)
    {
      lock (Locker)
      {
        foreach (AgregMeasObj amo in mAgregObj)
        {
          if (amo.BaseName == baseName.ToUpper() && amo.HaveID(aggID))
          {
            amo.FreeData(from, idDBUser);
            amo.Marker = true;
            break;
          }
        }
        FreeAgregObj();

        if (mAgregObj.Count <= mLastIndex)
          mLastIndex = 0;
      }
    }

    /// <summary>
    /// "#" selects every database; otherwise names are compared ignoring case. Statuses are
    /// appended, so the caller's list is not cleared.
    /// </summary>
    public void GetStatus(ref List<AggregObjSatus> list, string dbName)
    {
      lock (Locker)
      {
        foreach (AgregMeasObj amo in mAgregObj)
        {
          if(dbName == "#" || amo.BaseName.Equals(dbName, StringComparison.CurrentCultureIgnoreCase))
            list.Add(amo.GetStatus());
        }
      }
    }

    /// <summary>
    /// Marks the object without calling FreeData. A refresh re-marks every object, so an object the
    /// select query still returns is created again.
    /// </summary>
    public void DeleteAggregation(string baseName, int idAgg)
    {
      lock (Locker)
      {
        foreach (AgregMeasObj amo in mAgregObj)
        {
          if (amo.BaseName.Equals(baseName, StringComparison.CurrentCultureIgnoreCase) && amo.HaveID(idAgg))
          {
            amo.Marker = true;
            break;
          }
        }
        FreeAgregObj();

        if (mAgregObj.Count <= mLastIndex)
          mLastIndex = 0;
      }
    }

    /// <summary>
    /// Passes the change to every object of that database that uses the parameter; the base
    /// SetParam does nothing.
    /// </summary>
    public void SetParams(string baseName, DateTime time, MOParamsDataChangeMsgPacket.ParamData pd)
    {
      lock (Locker)
      {
        foreach (AgregMeasObj amo in mAgregObj)
        {
          if(amo.BaseName.Equals(baseName, StringComparison.CurrentCultureIgnoreCase)
            && amo.UsingParameter(pd.GetParamID()))
          {
            amo.SetParam(time, pd);
          }
        }
      }
    }

    public int ObjectsCount
    {
      get
      {
        return mAgregObj.Count;
      }
    }

    /// <summary>
    /// The stats object is stopped and released in Dispose.
    /// </summary>
    public void StartStats(string logDir, string name)
    {
      mStats = new AggStats(logDir, name, Log);
      mStats.Start();
    }

    private int mObjectLoaded = 0;
    /// <summary>
    /// Logs how many objects ran their first Agregate since the previous call, together with the
    /// last database aggregated, then resets the count.
    /// </summary>
    public void ObjectsLoaded()
    {
      if (mObjectLoaded > 0)
      {
        Log.Log(Torlafen.Log.LogLevel.Information, "{0}: Objects loaded: {1}, LastDB: {2}",
          this, mObjectLoaded, mLastDB);
      }
      mObjectLoaded = 0;
    }

    string mLastDB = "";
    protected override void LoopOperations()
    {
      lock (Locker)
      {
        try
        {
          int oldObjCount;

          // A refresh is attempted only at the start of a pass, and RefreshObjects itself returns
          // early until its 15-minute time is reached.
          if (mLastIndex == 0)
          {
            oldObjCount = mAgregObj.Count;
            RefreshObjects();
            // The total is logged only when the list was empty before, for example on the first
            // load.
            if (oldObjCount == 0)
            {
              Log.Log(Torlafen.Log.LogLevel.Information, "{0}: All objects: {1}", this, mAgregObj.Count);
            }
          }

          if (mAgregObj.Count > 0 && mLastIndex < mAgregObj.Count)
          {
            int oldIndx = mLastIndex;
            AgregMeasObj amo = mAgregObj[mLastIndex];
            // If every remaining object refuses, amo becomes null and mLastIndex equals Count, so
            // the increment below wraps the pass.
            while (amo.CanAggregate() == false)
            {
              mLastIndex++;
              if (mAgregObj.Count <= mLastIndex)
              {
                amo = null;
                break;
              }
              amo = mAgregObj[mLastIndex];
            }

            // Example: oldIndx 4, and the first object able to aggregate is at 7, giving skiped 3.
            // This is logged only if it beats the previous maximum.
            int skiped = (mLastIndex - oldIndx);
            if (skiped > mMaxSkiped)
            {
              Log.Log(Torlafen.Log.LogLevel.Information, "{0}: Max skiped objects = {1} / {2}", this, skiped, mAgregObj.Count);
              mMaxSkiped = skiped;
            }

            if (amo != null)
            {
              mLastDB = amo.BaseName;
              if (amo.Agregate() == false)
              {
                mAgregObj.Remove(amo);
                // Removal shifts the next object into this slot; decrementing means the increment
                // at the end lands on it.
                mLastIndex--;
              }
              else
              {
                // Loaded is true only on an object's first call, so each object adds to the count
                // once.
                if (amo.Loaded())
                  mObjectLoaded++;
                RefreshStatistics(amo);

                if (mMsgManager != null && !(this is RFIDAgregation) && !(this is RouteAggregation))
                  mMsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.AggregStatus, amo.GetStatus());
              }
            }
          }
        }
        catch (Exception ex)
        {
          // After any failure both lists are emptied. The index then wraps to 0, but they stay
          // empty until the 15-minute refresh time set at the last refresh passes.
          mAgregObj.Clear();
          mPriorityObj.Clear();
          Log.Log(Torlafen.Log.LogLevel.Error, ex);
        }
      }

      // Runs outside the lock. Reaching the end of the list wraps to 0 and records the pass
      // duration.
      mLastIndex++;
      if (mAgregObj.Count <= mLastIndex)
      {
        mLastIndex = 0;
        if (mStats != null)
        {
          TimeSpan diff = DateTime.Now - mLoopTime;
          mStats.Add(diff);
          mLoopTime = DateTime.Now;
        }
      }
    }

    #region QueryRefreshObjects

    /// <summary>
    /// Subclass hooks: the per-database select query, the key read from a row, creating a new
    /// object, updating an existing one, and post-aggregation statistics.
    /// </summary>
    protected abstract string GetSelectObjCmd(string dbName);
    protected abstract AgregObjIndex GetAgregObjIndex(string dbName, SqlDataReader dr);
    protected abstract AgregMeasObj GetAgregObject(string dbName, SqlDataReader dr);
    protected abstract void RefreshAgregObj(AgregMeasObj obj, SqlDataReader dr);
    protected abstract void RefreshStatistics(AgregMeasObj obj);

    private void RefreshObjects()
    {
      if (DateTime.Now < mNextRefreshObj)
        return;
      // Set before querying, so a failed or empty refresh also waits 15 minutes.
      mNextRefreshObj = DateTime.Now.AddMinutes(15);

      SqlDataReader dr = null;
      try
      {
        List<string> dbList = GetDBList();
        if (dbList == null)
          return;

        // Sends the database list to Diagnostic modules, keyed 0 to n-1 in list order.
        if (mMsgManager != null && dbList.Count > 0)
        {
          int n = 0;
          Dictionary<int, DBInfo> list = new Dictionary<int,DBInfo>();
          foreach (string db in dbList)
          {
            string s = db;
            list.Add(n, new DBInfo(n++, s));
          }
          mMsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.NewDatabaseList, list);
        }

        SqlConnection conn = mConnection.GetConnection();
        if (conn == null)
          return;

        // Every object is marked first. FindObject clears the mark on rows still present, and new
        // objects start unmarked, so FreeAgregObj removes only objects no longer returned.
        MarkAgregObj(true);
        foreach (string db in dbList)
        {
          string dbName = db;
          bool priority = (mPriorityDB.IndexOf(dbName) != -1);

          SqlCommand cmd = conn.CreateCommand();
          cmd.CommandText = GetSelectObjCmd(dbName);
          // All queries share one connection, so each reader is closed before the next database is
          // queried.
          dr = cmd.ExecuteReader();
          while (dr.Read() == true)
          {
            AgregObjIndex ndx = GetAgregObjIndex(dbName, dr);
            AgregMeasObj amo = FindObject(dbName, ndx);
            if (amo != null)
              RefreshAgregObj(amo, dr);
            else
            {
              amo = GetAgregObject(dbName, dr);
              amo.SetConnection(mConnection);
              mAgregObj.Add(amo);
              if (priority)
                mPriorityObj.Add(amo);
            }
          }
          dr.Close();
        }
        // Cleared so the finally block does not close the last reader a second time.
        dr = null;

        FreeAgregObj();
      }
      catch (Exception ex)
      {
        Log.Log(Torlafen.Log.LogLevel.Error, ex);
      }
      finally
      {
        if (dr != null)
          dr.Close();
        // On an exception FreeAgregObj is skipped, and clearing all marks here means a failed
        // refresh removes nothing.
        MarkAgregObj(false);
      }
    }

    /// <summary>
    /// Returns the first object with an ordinal name match and an equal index, and clears its mark
    /// as a side effect.
    /// </summary>
    private AgregMeasObj FindObject(string dbName, AgregObjIndex ndx)
    {
      foreach (AgregMeasObj amo in mAgregObj)
      {
        if (amo.BaseName == dbName && amo.Index.Equals(ndx))
        {
          amo.Marker = false;
          return amo;
        }
      }
      return null;
    }

    private void MarkAgregObj(bool marker)
    {
      foreach (AgregMeasObj amo in mAgregObj)
      {
        amo.Marker = marker;
      }
    }

    /// <summary>
    /// After each removal i is decremented so the element shifted into slot i is also checked.
    /// </summary>
    private void FreeAgregObj()
    {
      for (int i = 0; i < mAgregObj.Count; i++)
      {
        AgregMeasObj amo = mAgregObj[i];
        if (amo.Marker)
        {
          mAgregObj.Remove(amo);
          i--;
        }
      }

      for (int i = 0; i < mPriorityObj.Count; i++)
      {
        AgregMeasObj amo = mPriorityObj[i];
        if (amo.Marker)
        {
          mPriorityObj.Remove(amo);
          i--;
        }
      }
    }
    #endregion

    /// <summary>
    /// Reuses and clears mDBList, so every call returns the same list instance. Returns null when
    /// there is no connection or the query fails, which makes RefreshObjects stop.
    /// </summary>
    private List<string> GetDBList()
    {
      SqlDataReader dr = null;
      List<string> ret = mDBList;
      ret.Clear();

      try
      {
        SqlConnection conn = mConnection.GetConnection();
        if (conn == null)
          return null;
        SqlCommand cmd = conn.CreateCommand();
        // Only databases whose names begin with "Torlafen" are aggregated; names are upper-cased
        // for comparison.
        cmd.CommandText = "use master; select name from sys.databases where name like 'Torlafen%'";
        dr = cmd.ExecuteReader();
        while (dr.Read() == true)
        {
          string name = dr.GetString(0);
          ret.Add(name.ToUpper());
        }
      }
      catch (Exception ex)
      {
        LogMgr.Log(LogMgr.LogLevel.Error, ex);
        ret = null;
      }
      finally
      {
        if (dr != null)
          dr.Close();
      }

      return ret;
    }

    public int ObjectDelay
    {
      get { return mObjectDelay; }
      set { mObjectDelay = value; }
    }

    /// <summary>
    /// Returns the live list, so callers change the priority set in place.
    /// </summary>
    public List<string> PriorityDB
    {
      get
      {
        return mPriorityDB;
      }
    }

    public int PriorityQueueLevel
    {
      get
      {
        return mPrioQueueLevel;
      }
      set
      {
        mPrioQueueLevel = value;
      }
    }
  }
}
