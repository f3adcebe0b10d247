/*
 * Holds the settings for one report run: a start and stop date, a report name, the selected
 * vehicle ids and a Sum flag. The ids are turned into a comma-joined string through
 * AGS.IntListToStr, either as given or after passing them through the inherited tag filter. The
 * copy constructor copies every field after the base copy, so a copy can be changed without
 * touching the source's own dates or name.
 */
#region << Using >>
using System;
using System.Collections.Generic;
using System.Linq;
using Torlafen.Kernel;
#endregion

namespace Torlafen.UserReports
{
  public class SyletecR2ParamsObj : TTParamsObj, IReportParameters
  {
    #region << Fields >>

    private DateTime mDateStart;
    private DateTime mDateStop;
    private string mRapName;
    #endregion
    #region << Main >>
    public SyletecR2ParamsObj()
    {
      // Start and stop both default to the current local time, so a fresh object covers a
      // zero-length period until the caller sets them.
      mDateStart = DateTime.Now;
      mDateStop = DateTime.Now;
      // An empty sequence rather than null, so the ToList calls in both string methods work on a
      // new object.
      VehicleIds = Enumerable.Empty<int>();
    }

    /// <summary>
    /// The copy shares the same VehicleIds sequence instead of cloning it.
    /// </summary>
    public SyletecR2ParamsObj(SyletecR2ParamsObj obj) : base(obj)
    {
      mDateStart = obj.mDateStart;
      mDateStop = obj.mDateStop;
      mRapName = obj.mRapName;
      VehicleIds = obj.VehicleIds;
      Sum = obj.Sum;
    }
    #endregion

    #region << Methods >>

    public string GetVehiclesIDCommaString()
    {
      return VehicleIds != null ? AGS.IntListToStr(VehicleIds.ToList()) : string.Empty;
    }

    public string GetVehiclesIDCommaStringFilteredByTags()
    {
      // The tag filter receives the ids both as a list and as the comma string from the method
      // above, and its result is joined the same way.
      return AGS.IntListToStr(GetLstMOsFromCarTags(VehicleIds.ToList(), GetVehiclesIDCommaString()));
    }

    #region << IReportParameters Members >>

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

    #endregion

    #region << Properties >>

    public DateTime DateStart { get { return mDateStart; } set { mDateStart = value; } }

    public DateTime DateStop { get { return mDateStop; } set { mDateStop = value; } }

    public string RapName
    {
      get { return mRapName; }
      set { mRapName = value; }
    }

    public IEnumerable<int> VehicleIds { get; set; }
    public bool Sum { get; set; }

    #endregion
  }
}
