using System.Collections.Generic;

namespace Torlafen.Reports
{
  /// <summary>
  /// Parameter panel of the eco-driving report of vehicles (ECO_PO): the period, the vehicles and their tags, and whether the
  /// summary, the details or both are made.
  /// </summary>
  public class EcoPoParams : VehicleTagsParams<EcoPoParamsObj>
  {
    public EcoPoParams() : base("ECO_PO")
    {
    }

    protected override List<int> GetMOList(EcoPoParamsObj p)
    {
      return p.MOList;
    }

    protected override void SetChoices(EcoPoParamsObj p, List<int> moList, bool dailyRep, bool summaryRep)
    {
      p.MOList = moList;
      p.DailyRep = dailyRep;
      p.SummaryRep = summaryRep;
    }
  }
}
