using System;
using System.Collections.Generic;

using Torlafen.Kernel;

namespace Torlafen.Reports
{
  /// <summary>
  /// Klasa pakuje parametry raportu i udostępnia je jako fukcje właściwości.
  /// </summary>
  public class RfOcAcPoParamsObj : IReportParameters
  {
    #region Prywatne pola składowe
    private DateTime mDateStart;
    private DateTime mDateStop;
    private string mRapName;
    private int mUnitId;
    private string mOrgUnitName;
    private List<int> mAreas = new List<int>();
    /// <summary>
    /// -1 means no tag selected.
    /// </summary>
    private int mTagId = -1;
    #endregion

    #region Konstruktory

    /// <summary>
    /// Konstruktor domyślny tworzy obiekt z datami początkowaym i końcową ustawionymi na 
    /// aktualny czas i nazwą jednostki na pusty string.
    /// </summary>
    public RfOcAcPoParamsObj()
    {
      // Both dates are the same instant, so the default range is empty until set.
      mDateStart = DateTime.Now;
      mDateStop = DateTime.Now;
			mOrgUnitName = "";
      // -1 means no unit selected.
      mUnitId = -1;
    }

    /// <summary>
    /// Konstruktor kopiujący parametry.
    /// </summary>
    /// <param name="obj">Obiekt kopiowany</param>
    public RfOcAcPoParamsObj(RfOcAcPoParamsObj obj)
    {
      mDateStart = obj.mDateStart;
      mDateStop = obj.mDateStop;
      mRapName = obj.mRapName;
      mOrgUnitName = obj.mOrgUnitName;
      mUnitId = obj.mUnitId;
      mTagId = obj.TagId;

      // Areas are copied into this object's own list, so later changes to the source list do not
      // reach the copy.
      mAreas.Clear();
      mAreas.AddRange(obj.Areas);
    }

    #endregion Konstruktory

    #region Właściwości publiczne

    /// <summary>
    /// Właściwość zwraca i ustawia datę i czas rozpoczęcia wykorzystującą UTC
    /// </summary>
    public DateTime DateStart
    {
      get { return mDateStart; }
      set { mDateStart = value; }
    }

    /// <summary>
    /// Właściwość zwraca i ustawia datę i czas zakończenia wykorzystującą UTC
    /// </summary>
    public DateTime DateStop
    {
      get { return mDateStop; }
      set { mDateStop = value; }
    }
    /// <summary>
    /// Nazwa aktualnego raportu
    /// </summary>
    public string RapName
    {
      get { return mRapName; }
      set { mRapName = value; }
    }
    #endregion Właściwości publiczne

    #region Metody publiczne

    // Serializacja obiektu
    public string Serialize()
    {
      return "";
    }

    // Główny parametr raportu - nieużywany
    public ReportMainParameter GetMainParameter()
    {
      return null;
    }

    // Deklaracja metody wymaganej w interfejsie
    public void Deserialize(string xml)
    {

    }
    #endregion Metody publiczne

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

    public List<int> Areas
    {
      // The setter replaces the list itself; copies made earlier keep the old contents.
      get { return mAreas; }
      set { mAreas = value; }
    }

    public int TagId
    {
      get { return mTagId; }
      set { mTagId = value; }
    }
  } // class RfOcAcPoParamsObj
}
