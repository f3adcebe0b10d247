/*
 * Holds the settings for one report run: a date range, a report name, an MOID, a vehicle name and
 * a FiltrTankDif integer, each exposed through a plain get/set property. The copy constructor
 * duplicates all six fields, so a caller can edit the copy while the source keeps its values.
 */
using System;
using System.Xml.Serialization;

using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Reports;

namespace Torlafen.UserReports
{
  public class RdzpdPoDParamsObj : IReportParameters 
  {
    private DateTime mDateStart;
    private DateTime mDateStop;
    private string mRapName = null;
    private int mMOID = -1;
    private string mVehicleName = null;
    private int mFiltrTankDif = 0;

    public RdzpdPoDParamsObj()
    {
      // Both ends of the range are read from separate DateTime.Now calls, so the stop time can be
      // a tick later than the start.
      mDateStart= DateTime.Now;
      mDateStop = DateTime.Now;
      // VehicleName begins as an empty string, while RapName stays null until it is set.
      mVehicleName = "";
      mMOID = -1;
      mFiltrTankDif = 0;
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    public RdzpdPoDParamsObj(RdzpdPoDParamsObj obj)
    {
      // A null argument throws NullReferenceException here. The dates are copied by value, and the
      // strings are shared, which is harmless because strings are immutable.
      this.mDateStart = obj.mDateStart;
      this.mDateStop = obj.mDateStop;
      this.mRapName = obj.mRapName;
      this.mVehicleName = obj.mVehicleName;
      this.mMOID = obj.mMOID;
      this.mFiltrTankDif = obj.mFiltrTankDif;
    }

    public DateTime DateStart
    {
      set {mDateStart=value;}
      get {return mDateStart;}
    }
    public DateTime DateStop
    {
      set {mDateStop=value;}
      get {return mDateStop;}
    }

    #region IReportParameters Members

    public string RapName
    {
      get
      {
        return mRapName;
      }
      set
      {
        mRapName = value;
      }
    }

    public string Serialize()
    {
      return "";
    }

    public ReportMainParameter GetMainParameter()
    {
      return null;
    }

    public void Deserialize(string xml)
    {
    }

    #endregion

    public int MOID
    {
      get {return mMOID;}
      set {mMOID=value;}
    }
    public string VehicleName
    {
      get{return mVehicleName;}
      set{mVehicleName=value;}
    }
    public int FiltrTankDif
    {
      get{return mFiltrTankDif;}
      set{mFiltrTankDif=value;}
    }
  }
}
