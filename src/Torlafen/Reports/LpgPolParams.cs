using System.Collections.Generic;

namespace Torlafen.Reports
{
  /// <summary>
  /// Parameter panel of the LPG consumption report of vehicles (LPG_POL): the period, the vehicles and their tags, and whether the
  /// summary, the details or both are made.
  /// </summary>
  public class LpgPolParams : VehicleTagsParams<LpgPolParamsObj>
  {
    public LpgPolParams() : base("LPG_POL")
    {
    }

    protected override List<int> GetMOList(LpgPolParamsObj p)
    {
      return p.MOList;
    }

    protected override void SetChoices(LpgPolParamsObj p, List<int> moList, bool dailyRep, bool summaryRep)
    {
      p.MOList = moList;
      p.DailyRep = dailyRep;
      p.SummaryRep = summaryRep;
      // The chosen tags' names for the header, none when all vehicles are taken.
      p.SelParams = p.AllCars ? "" : p.TagsNames;
    }
  }
}
