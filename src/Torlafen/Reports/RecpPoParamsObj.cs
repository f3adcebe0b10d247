/*
 * Holds the settings for one report: a start and stop date, a name, an optional aggregation value,
 * a description of the chosen objects, a sum-or-interval flag and the chosen vehicle ids. The copy
 * constructor takes every one of these from another instance. GetVehiclesIdsFilteredByTags passes
 * the vehicle ids to the inherited GetLstMOsFromCarTags.
 */
namespace Torlafen.Reports
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using Torlafen.Kernel;


  public class RecpPoParamsObj : TTParamsObj, IReportParameters
  {
    private DateTime mDateStart;
    private DateTime mDateStop;
    private string mRapName;
    private int? mAggreg;

    public RecpPoParamsObj()
    {
      // Both dates default to the current time until a caller sets them.
      mDateStart = DateTime.Now;
      mDateStop = DateTime.Now;
      mAggreg = null;
      // Starting empty rather than null lets GetVehiclesIdsFilteredByTags call ToList on a new
      // object.
      VehicleIds = Enumerable.Empty<int>();
    }

    /// <summary>
    /// VehicleIds is shared with the source, not copied.
    /// </summary>
    public RecpPoParamsObj(RecpPoParamsObj obj) : base(obj)
    {
      SelParams = obj.SelParams;
      Sum = obj.Sum;
      mDateStart = obj.mDateStart;
      mDateStop = obj.mDateStop;
      mRapName = obj.mRapName;
      mAggreg = obj.mAggreg;
      VehicleIds = obj.VehicleIds;
    }

    public DateTime DateStart
    {
      get { return mDateStart; }
      set { mDateStart = value; }
    }

    public DateTime DateStop
    {
      get { return mDateStop; }
      set { mDateStop = value; }
    }

    public string RapName
    {
      get { return mRapName; }
      set { mRapName = value; }
    }

    #region IReportParameters Members

    public string Serialize() { return ""; }

    public ReportMainParameter GetMainParameter() { return null; }

    public void Deserialize(string xml) { }

    #endregion

    public int? Aggreg
    {
      get { return mAggreg; }
      set { mAggreg = value; }
    }

    public IEnumerable<int> VehicleIds { get; set; }

    public IEnumerable<int> GetVehiclesIdsFilteredByTags() {
      // The ids are materialized once, so both arguments come from the same sequence: the list
      // itself and its string form from AGS.IntListToStr.
      List<int> mObiektyLst = VehicleIds.ToList();
      return GetLstMOsFromCarTags(mObiektyLst, AGS.IntListToStr(mObiektyLst));
    } 

        /// <summary>Description of the chosen objects for the report header.</summary>
        public string SelParams { get; set; }

        /// <summary>true: one sum for the period; false: by intervals.</summary>
        public bool Sum { get; set; }
    }
}
