/*
 * Holds the settings for a report: a start and stop date, a report name, an optional list of
 * integer IDs and two swap flags. It saves them to an XML string and loads them back. A copy
 * constructor duplicates another instance. The base class's own values go into the same XML
 * document after this class's values.
 */
using System;
using System.Collections.Generic;
using Torlafen.Utils;
using Torlafen.Kernel;

namespace Torlafen.UserReports
{
  public class DealLimitParamsObj : TTParamsObj, IReportParameters
  {
    DateTime mDateStart;

    DateTime mDateStop;

    string mRapName;

    List<int> mMOList;

    /// <summary>
    /// Both flags start as true, so an instance made by the default constructor has them set.
    /// </summary>
    bool mSwapVehicles = true;
    bool mSwapOnlySameType = true;

    public DealLimitParamsObj()
    {
      mDateStart = DateTime.Now;
      mDateStop = DateTime.Now;
      // A null list means no IDs are selected; loading an empty ID string also gives null.
      mMOList = null;
    }

    public DealLimitParamsObj(DealLimitParamsObj obj) : base(obj)
    {
      mDateStart = obj.mDateStart;
      mDateStop = obj.mDateStop;
      mRapName = obj.mRapName;
      // A new list is built, so later changes to one instance's list do not show up in the other.
      // A null list stays null.
      mMOList = obj.mMOList == null ? null : new List<int>(obj.mMOList);
      this.mSwapVehicles = obj.mSwapVehicles;
      this.mSwapOnlySameType = obj.mSwapOnlySameType;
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
      get { return mRapName;  }
      set { mRapName = value; }
    }
    public string Serialize()
    {
      XMLDocSupport Doc = new XMLDocSupport("Params");
      Doc.InitDocument();
      Doc.PutValuePL("/DateStart", mDateStart);
      Doc.PutValuePL("/DateStop", mDateStop);
      Doc.PutValue("/RapName", mRapName);
      Doc.PutValue("/MOIDs", GetIdsMOStr(mMOList));
      // SwapVehicles is stored under "/Summary" and SwapOnlySameType under "/Details". Deserialize
      // reads the same keys, so the values round-trip.
      Doc.PutValue("/Summary", mSwapVehicles);
      Doc.PutValue("/Details", mSwapOnlySameType);

      base.SerializeTTParamsObj(Doc);

      return Doc.DocumentRootXML;
    }

    public ReportMainParameter GetMainParameter()
    {
      return null;
    }


    public void Deserialize(string xml)
    {
      XMLDocSupport Doc = new XMLDocSupport("Params");
      Doc.LoadXML(xml);

      mDateStart = Doc.GetDateTime("/DateStart");
      mDateStop = Doc.GetDateTime("/DateStop");
      mRapName = Doc.GetString("/RapName");
      string mootr = Doc.GetString("/MOIDs");
      mMOList = GetMoListFromStr(mootr);
      this.mSwapVehicles = Doc.GetBool("/Summary");
      this.mSwapOnlySameType = Doc.GetBool("/Details");  

      base.DeserializeTTParamsObj(Doc);
    }

    List<int> GetMoListFromStr(string moIds)
    {
      // For example, "3,,7" splits to "3" and "7" and gives [3, 7]. An empty string gives null,
      // not an empty list. A non-numeric entry makes Int32.Parse throw.
      string[] lst = moIds.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
      if (lst.Length == 0)
        return null;

      List<int> ints = new List<int>();
      foreach (string item in lst)
      {
        ints.Add(Int32.Parse(item));
      }

      return ints;
    }

    public string GetIdsMOStr(List<int> lst)
    {
      return AGS.IntListToStr(lst);
    }

    public List<int> MOList
    {
      get { return mMOList; }
      set { mMOList = value; }
    }

    public bool SwapVehicles
    {
      get { return mSwapVehicles; }
      set { mSwapVehicles = value; }
    }
    

    public bool SwapOnlySameType
    {
      get { return mSwapOnlySameType; }
      set { mSwapOnlySameType = value; }
    }
  }
}
