/*
 * Carries the date range, report name, organization-unit id and unit name for the unit report.
 * Evnerex2Params fills the dates from DtRange.StartUTC and StopUTC and UnitId from the unit tree.
 * Evnerex2DataSet copies the object and queries the measure objects owned by UnitId, and
 * Evnerex2Form puts OrgUnitName into the report header. Serialize returns an empty string,
 * GetMainParameter returns null and Deserialize ignores its input, so the values live only in
 * memory.
 */
using System;
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.DataTypes;
using FentaTo.Log;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Parametry raportu
    /// </summary>
    public class Evnerex2ParamsObj : IReportParameters
    {
        private DateTime mDateStart;
        private DateTime mDateStop;
        private string mRapName;
        private int mUnitId;
        private string mOrgUnitName;
        /// <summary>
        /// Domyślny konstruktor
        /// </summary>
        public Evnerex2ParamsObj()
        {
            // Both dates start at the current local time, the unit name starts empty and the unit
            // id starts at -1, while mRapName stays null.
            mDateStart = DateTime.Now;
            mDateStop = DateTime.Now;
            mOrgUnitName = "";
            mUnitId = -1;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public Evnerex2ParamsObj(Evnerex2ParamsObj obj)
        {
            // A null obj throws NullReferenceException. The copy is independent because only value
            // types and strings are copied.
            mDateStart  = obj.mDateStart;
            mDateStop = obj.mDateStop;
            mRapName = obj.mRapName;
            mUnitId = obj.mUnitId;
            mOrgUnitName = obj.mOrgUnitName;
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

        #region Implementation of IReportParameters
        /// <summary>
        /// Serializacja parametrów raportu
        /// </summary>
        /// <returns></returns>
        public string Serialize()
        {
            return "";
        }
        /// <summary>
        /// Odczyt podstawowych parametrów raportu w postaci zwykłego tekstu
        /// </summary>
        /// <returns>Obiekt wypełniony podstawowymi wartościami parametrów raportu</returns>
        public ReportMainParameter GetMainParameter()
        {
            // Returns null, so callers receive no main-parameter object.
            return null;
        }

        /// <summary>
        /// Deserializacja parametrów raportu
        /// </summary>
        /// <param name="xml"></param>
        public void Deserialize(string xml)
        {
        }
        #endregion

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
    }
    

}
