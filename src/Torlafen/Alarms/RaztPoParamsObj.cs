/*
 * Holds the filter for the RAZT_PO alarm report: the period, the organisational unit, the event
 * logic and the chosen alarm types. The copy constructor lets a caller take a separate snapshot of
 * these settings.
 */
using System;
using System.Collections.Generic;

using FentaTo;
using Torlafen.Kernel;

namespace Torlafen.Alarms
{
  public class RaztPoParamsObj : IReportParameters
  {
    #region Private declarations

    private DateTime mDateStart;
    private DateTime mDateStop;

    private string mRapName;
    private int mUnitId;
    private string mOrgUnitName;
    private int mIdArea;
    private string mAreaName;
    private EEventLogic mEventLogic;
    private List<AlarmTypeObj> mAlarms;

    #endregion

    #region Ctors

    /// <summary>
    /// Defaults: both dates are the current local time, the IDs are -1, the names are empty, the
    /// logic is Alternative and the alarm list is null. mRapName is left null.
    /// </summary>
    public RaztPoParamsObj()
    {
      mDateStart = DateTime.Now;
      mDateStop = DateTime.Now;

      mOrgUnitName = "";
      mUnitId = -1;
      mIdArea = -1;
      mAreaName = "";
      mEventLogic = EEventLogic.Alternative;
      mAlarms = null;
    }

    /// <summary>
    /// Copies every field, but rebuilds the alarm list as a new list holding the same AlarmTypeObj
    /// references. Adding or removing items in the copy therefore leaves the source list as it was.
    /// A null list stays null, and a null obj throws NullReferenceException.
    /// </summary>
    public RaztPoParamsObj(RaztPoParamsObj obj)
    {
      mDateStart = obj.mDateStart;
      mDateStop = obj.mDateStop;
      mRapName = obj.mRapName;

      mOrgUnitName = obj.mOrgUnitName;
      mUnitId = obj.mUnitId;
      mIdArea = obj.mIdArea;
      mAreaName = obj.mAreaName;
      mEventLogic = obj.mEventLogic;
      mAlarms = (obj.mAlarms != null) ? new List<AlarmTypeObj>(obj.mAlarms) : null;
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Start date of selected period
    /// </summary>
    public DateTime DateStart
    {
      get { return mDateStart; }
      set { mDateStart = value; }
    }

    /// <summary>
    /// End date of selected period
    /// </summary>
    public DateTime DateStop
    {
      get { return mDateStop; }
      set { mDateStop = value; }
    }

    /// <summary>
    /// Rapport name for autorapport
    /// </summary>
    public string RapName
    {
      get { return mRapName; }
      set { mRapName = value; }
    }

    /// <summary>
    /// Serialization method
    /// </summary>
    /// <returns></returns>
    public string Serialize()
    {
      return "";
    }

    /// <summary>
    /// Get main report parameter
    /// </summary>
    /// <returns></returns>
    public ReportMainParameter GetMainParameter()
    {
      return null;
    }

    /// <summary>
    /// Deeserialization method
    /// </summary>
    /// <param name="xml"></param>
    public void Deserialize(string xml)
    {

    }  

    public int UnitId
    {
      get { return mUnitId; }
      set { mUnitId = value; }
    }

    public string OrgUnitName
    {
      get { return mOrgUnitName; }
      set { mOrgUnitName = value; }
    }

    public EEventLogic EventLogic
    {
      get { return mEventLogic; }
      set { mEventLogic = value; }
    }

    /// <summary>
    /// Can be null, as after the default constructor, so readers need to check before iterating.
    /// </summary>
    public List<AlarmTypeObj> Alarms
    {
      get { return mAlarms; }
      set { mAlarms = value; }
    }
    
    #endregion
  }
}
