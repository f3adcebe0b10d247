using System.Collections.Generic;

namespace Torlafen.Reports
{
  /// <summary>
  /// Parameter panel of the LPG report of the fleet (LPG_FL): the period, the vehicles and their tags, and whether the
  /// summary, the details or both are made.
  /// </summary>
  public class LpgFlParams : VehicleTagsParams<LpgFlParamsObj>
  {
    public LpgFlParams() : base("LPG_FL")
    {
    }

    protected override List<int> GetMOList(LpgFlParamsObj p)
    {
      return p.MOList;
    }

    protected override void SetChoices(LpgFlParamsObj p, List<int> moList, bool dailyRep, bool summaryRep)
    {
      p.MOList = moList;
      p.DailyRep = dailyRep;
      p.SummaryRep = summaryRep;
      // The chosen tags' names for the header, none when all vehicles are taken.
      p.SelParams = p.AllCars ? "" : p.TagsNames;
    }
  }
}
