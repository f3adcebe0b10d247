using System.Collections.Generic;

namespace Torlafen.Reports
{
  /// <summary>
  /// Parameter panel of the CO2 fee report of vehicles (RCO2_PO): the period, the vehicles and their tags, and whether the
  /// summary, the details or both are made.
  /// </summary>
  public class Rco2PoParams : VehicleTagsParams<Rco2PoParamsObj>
  {
    public Rco2PoParams() : base("RCO2_PO")
    {
    }

    protected override List<int> GetMOList(Rco2PoParamsObj p)
    {
      return p.MOList;
    }

    protected override void SetChoices(Rco2PoParamsObj p, List<int> moList, bool dailyRep, bool summaryRep)
    {
      p.MOList = moList;
      p.DailyRep = dailyRep;
      p.SummaryRep = summaryRep;
    }
  }
}
