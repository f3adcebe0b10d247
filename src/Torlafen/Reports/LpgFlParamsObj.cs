/*
 * Holds a report's settings (a date range, a name, a list of monitoring-object IDs and whether to
 * build summary and daily output) and converts them to and from an XML string. Serialize first
 * folds the two booleans into the flags enum, then writes each value under a fixed path, then adds
 * the base-class fields. Deserialize reads the same paths back and unpacks the flags. The ID list
 * is read back from a comma-separated string, and an empty list comes back as null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Torlafen.Utils;
using Torlafen.Kernel;

namespace Torlafen.Reports {
  public class LpgFlParamsObj : TTParamsObj, IReportParameters {

    /// <summary>
    /// Defaults give a one-instant range at the current time, no IDs, and both report kinds
    /// switched on.
    /// </summary>
    public LpgFlParamsObj() : base() {
      mDateStart = DateTime.Now;
      mDateStop = DateTime.Now;
      mMOList = null;
      mRepType = LpgFlRepType.Empty;
      mSummaryRep = true;
      mDailyRep = true;
    }

    public LpgFlParamsObj(LpgFlParamsObj obj) : base(obj) {
      SelParams = obj.SelParams; 
      mDateStart = obj.mDateStart; 
      mDateStop = obj.mDateStop;
      mRapName = obj.mRapName;
      // The ID list is copied so that the two objects do not share one list. The other values are
      // assigned directly.
      mMOList = obj.mMOList == null ? null : new List<int>(obj.mMOList);
      mRepType = obj.mRepType;
      mSummaryRep = obj.mSummaryRep;
      mDailyRep = obj.mDailyRep;
    } // LpgFlParamsObj


    private DateTime mDateStart;
    public DateTime DateStart {
      get { return mDateStart; }
      set { mDateStart = value; }
    }
    
    private DateTime mDateStop;
    public DateTime DateStop {
      get { return mDateStop; }
      set { mDateStop = value; }
    }

    private String mRapName;
    public String RapName {
      get { return mRapName; }
      set { mRapName = value; }
    }

    public string Serialize() {
      XMLDocSupport xml = new XMLDocSupport("Params");
      xml.InitDocument();
      xml.PutValuePL("/DateStart", mDateStart);
      xml.PutValuePL("/DateStop", mDateStop);
      xml.PutValue("/RapName", mRapName);
      xml.PutValue("/MOIDs", GetIdsMOStr(mMOList));
      // SummaryRep and DailyRep are written as the Summary and Daily flags of RepType.
      mRepType = (mDailyRep ? LpgFlRepType.Daily : LpgFlRepType.Empty) | (mSummaryRep ? LpgFlRepType.Summary : LpgFlRepType.Empty);
      // Stored as an int, so with both flags on, Daily (1) | Summary (2) writes 3.
      xml.PutValue("/RepType", (int)mRepType );
      SerializeTTParamsObj(xml);
      return xml.DocumentRootXML;
    }

    public ReportMainParameter GetMainParameter() {
      return null;
    }    

    public void Deserialize(string xml) {
      XMLDocSupport doc = new XMLDocSupport("Params");
      doc.LoadXML(xml);
      mDateStart = doc.GetDateTime("/DateStart");
      mDateStop = doc.GetDateTime("/DateStop");
      mRapName = doc.GetString("/RapName");
      string lstIdsMO = doc.GetString("/MOIDs");
      mMOList = GetMoListFromStr(lstIdsMO);
      mRepType = (LpgFlRepType)doc.GetInt("/RepType");
      // A stored Empty (0) leaves both booleans at their current values, which are true after the
      // default constructor, rather than turning both off.
      if (mRepType != LpgFlRepType.Empty) {
        mSummaryRep = (mRepType & LpgFlRepType.Summary) != 0;
        mDailyRep = (mRepType & LpgFlRepType.Daily) != 0;
      }
      DeserializeTTParamsObj(doc);
    }

    /// <summary>
    /// Инициализация состава подразделений по строке:
    ///     "id1,id2,id3,..,idn"
    /// </summary>
    /// <param name="moIds">Строка с идентификаторами объектов мониторинга</param>
    private List<int> GetMoListFromStr(string moIds) {
      // Empty entries are dropped, so "5,,7" yields [5, 7] and an empty string yields null. A
      // non-numeric entry makes int.Parse throw a FormatException.
      string[] mos = moIds.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
      if (mos.Length == 0) { return null; }
      List<int> mosLst = new List<int>();
      foreach (string s in mos) {
        mosLst.Add(int.Parse(s));
      }
      return mosLst;
    }

    /// <summary>
    /// Формирование строкового представления списка объектов мониторинга 
    /// ИДЕНТИФИКАТОРОВ
    /// </summary>
    public string GetIdsMOStr(List<int> lst) {
      return AGS.IntListToStr(lst);
    }
    /// <summary>
    /// Метод фильтрации подразделений по тегам
    /// возвращает новый лист!!!
    /// </summary>
    public List<int> GetMOListFiltrByTags() {
      // The base-class helper receives both the list and its string form and returns a new list,
      // leaving mMOList unchanged.
      return GetLstMOsFromCarTags(mMOList, GetIdsMOStr(mMOList));
    }

    public string GetMOListFiltrByTagsStr() {
      return AGS.IntListToStr(GetLstMOsFromCarTags(mMOList, GetIdsMOStr(mMOList)));
    }

    // FLAGS .............
    [Flags()]
    public enum LpgFlRepType { 
      /// <summary>
      /// Deserialize treats Empty as "no kind stored" rather than "no report kinds".
      /// </summary>
      Empty = 0, 
      Daily = 1, 
      Summary = 2
    }

    private List<int> mMOList;
    public List<int> MOList {
      get {
        return mMOList;
      }
      set {
        mMOList = value;
      }
    }

    private LpgFlRepType mRepType;
    private bool mSummaryRep = true;

    public bool SummaryRep {
      get { return mSummaryRep; }
      set { mSummaryRep = value; }
    }
    private bool mDailyRep = true;
    public bool DailyRep {
      get { return mDailyRep; }
      set { mDailyRep = value; }
    }


        /// <summary>Description of the chosen objects for the report header.</summary>
        public string SelParams { get; set; }
    } // LpgFlParamsObj
} // Torlafen.Reports
