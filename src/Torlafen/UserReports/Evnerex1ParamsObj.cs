/*
 * Holds the date range, report name, measure-object id and vehicle name for the daily vehicle
 * report and passes them on as IReportParameters. Evnerex1Table.SetContent casts the parameters it
 * receives to this type, then shows the dates in local time and the vehicle name in the header.
 * Serialize returns an empty string, GetMainParameter returns null and Deserialize ignores its
 * argument, so the values live only in memory.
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
    public class Evnerex1ParamsObj : IReportParameters
    {
        private DateTime mDateStart;
        private DateTime mDateStop;
        private string mRapName;
        private int mMOID;
        private string mVehicleName;
        /// <summary>
        /// Domyślny konstruktor
        /// </summary>
        public Evnerex1ParamsObj()
        {
            // Both dates start at the current local time, the vehicle name starts empty and the id
            // starts at -1, while mRapName stays null.
            mDateStart = DateTime.Now;
            mDateStop = DateTime.Now;
            mVehicleName = "";
            mMOID = -1;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public Evnerex1ParamsObj(Evnerex1ParamsObj obj)
        {
            // Copies field by field, so a null obj throws NullReferenceException. Only value types
            // and strings are copied, so later changes to either object leave the other unchanged.
            mDateStart  = obj.mDateStart;
            mDateStop = obj.mDateStop;
            mRapName = obj.mRapName;
            mVehicleName = obj.mVehicleName;
            mMOID = obj.mMOID;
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
            // Returns null, so callers asking for the main parameter get no object and must handle
            // that.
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

        public int MOID
        {
            get { return mMOID; }
            set { mMOID = value; }
        }

        public string VehicleName
        {
            get { return mVehicleName; }
            set { mVehicleName = value; }
        }
    }
}
