/*
 * Base type for one aggregation object, identified by a database name and an index key, which
 * AgregBlock uses to match database rows to existing objects. AgregBlock calls SetConnection after
 * creating it, then CanAggregate and Agregate on its loop, and uses Marker to decide removal.
 */
using System;
using System.Data.SqlClient;
using Torlafen.CliSrvComm;

namespace Torlafen.ASAgregation
{
  abstract class AgregMeasObj
  {
    protected ConnectionMngr mConnection;

    protected AgregObjIndex mIndex;
    protected string mBaseName;

    private bool mMarker;

    /// <summary>
    /// Null until Loaded is first called.
    /// </summary>
    private bool? mLoaded = null;

    public AgregMeasObj(string dbName, AgregObjIndex ndx)
    {
      mConnection = null;
      mIndex = ndx;
      mBaseName = dbName;
      mMarker = false;
    }

    public void SetConnection(ConnectionMngr conn)
    {
      mConnection = conn;
    }

    /// <summary>
    /// Returns true on the first call only, because the first call sets mLoaded; every later call
    /// returns false.
    /// </summary>
    public bool Loaded()
    {
      bool ret = !mLoaded.HasValue;
      mLoaded = true;

      return ret;
    }

    public bool Marker
    {
      get
      {
        return mMarker;
      }
      set
      {
        mMarker = value;
      }
    }

    public string BaseName
    {
      get
      {
        return mBaseName;
      }
    }

    public AgregObjIndex Index
    {
      get
      {
        return mIndex;
      }
    }

    /// <summary>
    /// Returning false makes AgregBlock remove the object from its list.
    /// </summary>
    public abstract bool Agregate();

    /// <summary>
    /// Returning false makes AgregBlock skip the object in the current pass.
    /// </summary>
    public virtual bool CanAggregate()
    {
      return true;
    }

    public abstract bool UsingParameter(int idParameter);

    public virtual void SetParam(DateTime time, MOParamsDataChangeMsgPacket.ParamData pd)
    {
    }

    public abstract bool HaveID(int idAggreg);

    public abstract void FreeData(DateTime from, int idDBUser);

    public abstract AggregObjSatus GetStatus();
  }
}
