/*
 * Holds the settings of one report run: the reporting period, report name, area display switches,
 * shift or hour window, day flags, and worker, owner and aggregate selections. A new object starts
 * from fixed defaults, and the copy constructor takes over another object's values. Serialize
 * writes only the period, name, area switches, shift values and days into a "Params" XML document,
 * and Deserialize reads those same keys back, so the remaining values live only in memory.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.Reports;
using Torlafen.Utils;
using System.Data;

namespace Torlafen.UserReports{
  public class JpJsWParamsObj: IReportParameters {
  #region private fields
    private System.DateTime mDateStart;
    private System.DateTime mDateStop;
    private string mRapName;
    private bool mShowAreas;
    private bool mShowAreasDesc;
    private string mTextFilter = "";
    private int mFilterTime;
    private int mIdOwner;
    private int mWorkerID;
    private string mWorkerName;
    /// <summary>
    /// The default constructor allocates seven flags, all false; Deserialize replaces the array
    /// with whatever AGS.BoolTabFromStr builds from the stored string.
    /// </summary>
    private bool[] mDays;
    private int mPrivateAggId = -1;
    private int mBusinessAggId = -1;
    private bool mPrivateChecked;
    private bool mBusinessChecked;
    private bool mUnknownChecked;

    #endregion

    /// <summary>
    /// Both period ends are taken from separate DateTime.Now calls, so a fresh object covers a
    /// period of practically zero length until DateStart or DateStop is set.
    /// </summary>
    public JpJsWParamsObj() {
      mDateStart = DateTime.Now;
      mDateStop = DateTime.Now;
      mShowAreas = false;
      mShowAreasDesc = false;
      mFilterTime = 1;
      mWorkerName = "";
      mWorkerID = -1;
      mIdOwner = -1;
      mDays = new bool[7];

      mPrivateAggId = -1;
      mBusinessAggId = -1;

      mPrivateChecked = false;
      mBusinessChecked = false;
      mUnknownChecked = false;

      // The four shift values are auto-properties with no initializer, so their defaults come only
      // from this constructor: shift mode on, shift 0, window 0 to 86399.
      ByShifts = true;
      FromHour = 0;
      ToHour = 86399;
      ShiftNo = 0;
    }

    /// <summary>
    /// Passing null throws a NullReferenceException on the first field read.
    /// </summary>
    public JpJsWParamsObj(JpJsWParamsObj obj) {
      mDateStart = obj.mDateStart;
      mDateStop = obj.mDateStop;
      mRapName = obj.mRapName;
      mShowAreas = obj.mShowAreas;
      mShowAreasDesc = obj.mShowAreasDesc;
      mTextFilter = obj.mTextFilter;
      mWorkerName = obj.mWorkerName;
      mWorkerID = obj.mWorkerID;
      mIdOwner = obj.mIdOwner;
      // The array is copied, so changing a day in one object does not change it in the other.
      mDays = obj.mDays == null ? null : (bool[])obj.mDays.Clone();
      mPrivateAggId = obj.mPrivateAggId;
      mBusinessAggId = obj.mBusinessAggId;

      mPrivateChecked = obj.mPrivateChecked;
      mBusinessChecked = obj.mBusinessChecked;
      mUnknownChecked = obj.mUnknownChecked;

      ByShifts = obj.ByShifts;
      FromHour = obj.FromHour;
      ToHour = obj.ToHour;
      ShiftNo = obj.ShiftNo;
    }

    #region ReportParameters Members

    /// <summary>
    /// Дата\время начала отчетного периода
    /// </summary>
    public System.DateTime DateStart {
      get { return mDateStart; }
      set { mDateStart = value; }
    }
    /// <summary>
    /// Дата\время окончания отчетного периода
    /// </summary>
    public System.DateTime DateStop {
      get { return mDateStop; }
      set { mDateStop = value; }
    }

    public string RapName {
      get { return mRapName; }
      set { mRapName = value; }
    }

    /// <summary>
    /// Builds a fresh document on each call and returns its root XML. The period ends go through
    /// PutValuePL, the rest through PutValue, and Days is flattened to a string by
    /// AGS.BoolTabToStr. The filter text, worker, owner, aggregate ids and checked flags are not
    /// written.
    /// </summary>
    public string Serialize() {
      XMLDocSupport doc = new XMLDocSupport("Params");
      doc.InitDocument();

      doc.PutValuePL("/DateStart", mDateStart);
      doc.PutValuePL("/DateStop", mDateStop);
      doc.PutValue("/RapName", mRapName);
      doc.PutValue("/ShowAreas", mShowAreas);
      doc.PutValue("/ShowAreasDesc", mShowAreasDesc);
      doc.PutValue("/ByShifts", ByShifts);
      doc.PutValue("/ShiftNo", ShiftNo);
      doc.PutValue("/FromHour", FromHour);
      doc.PutValue("/ToHour", ToHour);
      doc.PutValue("/Days", AGS.BoolTabToStr(mDays));
      return doc.DocumentRootXML;
    }

    /// <summary>
    /// Always returns null, so callers get no main parameter from this object.
    /// </summary>
    public ReportMainParameter GetMainParameter(){
      return null;
    }

    /// <summary>
    /// Overwrites only the keys Serialize writes; worker, owner, filter, aggregate and checked
    /// values keep what this object already held. Only the two area switches are read with an
    /// explicit false default.
    /// </summary>
    public void Deserialize(string xml) {
      XMLDocSupport doc = new XMLDocSupport("Params");
      doc.LoadXML(xml);

      mDateStart = doc.GetDateTime("/DateStart");
      mDateStop = doc.GetDateTime("/DateStop");
      mRapName = doc.GetString("/RapName");
      mShowAreas = doc.GetValue("/ShowAreas", false);
      mShowAreasDesc = doc.GetValue("/ShowAreasDesc", false);

      ByShifts = doc.GetBool("/ByShifts");
      ShiftNo = doc.GetInt("/ShiftNo");
      FromHour = doc.GetInt("/FromHour");
      ToHour = doc.GetInt("/ToHour");

      string days = doc.GetString("/Days");
      mDays = AGS.BoolTabFromStr(days);
    }
    #endregion

    #region public properties
    public bool ShowAreas {
      get { return mShowAreas; }
      set { mShowAreas = value; }
    }
    public bool ShowAreasDesc {
      get { return mShowAreasDesc; }
      set { mShowAreasDesc = value; }
    }
    public string TextFilter {
      get { return mTextFilter; }
      set { mTextFilter = value; }
    }
    public int WorkerID {
      get { return mWorkerID; }
      set { mWorkerID = value; }
    }
    public string WorkerName {
      get { return mWorkerName; }
      set { mWorkerName = value; }
    }
    public int IdOwner {
      get { return mIdOwner; }
      set { mIdOwner = value; }
    }
    /// <summary>
    /// Returns the internal array itself, so changing an element through it changes this object's
    /// days; only the copy constructor clones it.
    /// </summary>
    public bool[] Days {
      get { return mDays; }
      set { mDays = value; }
    }

    public int PrivateAggId {
      get { return mPrivateAggId; }
      set { mPrivateAggId = value; }
    }
    public int BusinessAggId {
      get { return mBusinessAggId; }
      set { mBusinessAggId = value; }
    }

    public bool PrivateChecked {
      get { return mPrivateChecked; }
      set { mPrivateChecked = value; }
    }
    public bool BusinessChecked {
      get { return mBusinessChecked; }
      set { mBusinessChecked = value; }
    }
    public bool UnknownChecked {
      get { return mUnknownChecked; }
      set { mUnknownChecked = value; }
    }

    public bool ByShifts { get; set; }
    public int ShiftNo { get; set; }
    public int FromHour { get; set; }
    public int ToHour { get; set; }
    #endregion

  }

}
