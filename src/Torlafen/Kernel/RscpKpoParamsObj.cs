/*
 * Holds the settings for a vehicle report with an aggregation choice and round-trips them through
 * an XML string. Serialize writes each field under its own path in a "Params" document, and
 * Deserialize reads the same paths back. A saved string therefore restores every field.
 * GetMainParameter hands the chosen vehicle id to the report as its main car parameter. The copy
 * constructor lets a caller edit a copy without changing the source object.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Torlafen.Utils;

namespace Torlafen.Kernel
{
    /// <summary>
    /// Report settings for one vehicle with an aggregation choice; the element names in Serialize
    /// and Deserialize must match.
    /// </summary>
    public class RscpKpoParamsObj : IReportParameters
    {
        private DateTime mDateStart;
        private DateTime mDateStop;
        private string mRapName;
        private int mMOID;
        private string mVehicleName;
        private int mAggValue;
        private string mAggName;

        /// <summary>
        /// The report name is not set here and stays null until it is assigned or loaded. MOID
        /// starts at -1, with no vehicle chosen yet.
        /// </summary>
        public RscpKpoParamsObj()
        {
            this.mDateStart = DateTime.Now;
            this.mDateStop = DateTime.Now;
            this.mVehicleName = "";
            this.mAggName = "";
            this.mMOID = -1;
            // Default aggregation value is 2 when nothing has been chosen.
            this.mAggValue = 2;
        }

        /// <summary>
        /// All fields are copied, the report name included.
        /// </summary>
        public RscpKpoParamsObj(RscpKpoParamsObj obj)
        {
            this.mDateStart = obj.mDateStart;
            this.mDateStop = obj.mDateStop;
            this.mRapName = obj.mRapName;
            this.mVehicleName = obj.mVehicleName;
            this.mAggName = obj.mAggName;
            this.mMOID = obj.mMOID;
            this.mAggValue = obj.mAggValue;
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

        #region IReportParameters Members

        public string Serialize()
        {
            XMLDocSupport doc = new XMLDocSupport("Params");
            doc.InitDocument();

            // The two dates go through PutValuePL while the other fields use PutValue. Deserialize
            // reads them back with GetDateTime at the same paths.
            doc.PutValuePL("/DateStart", mDateStart);
            doc.PutValuePL("/DateStop", mDateStop);
            doc.PutValue("/RapName", mRapName);
            doc.PutValue("/MOID", mMOID);
            doc.PutValue("/VehicleName", mVehicleName);
            doc.PutValue("/AggValue", mAggValue);
            doc.PutValue("/AggName", mAggName);

            return doc.DocumentRootXML;
        }

        public void Deserialize(string xml)
        {
            // The root name passed here is not used for reading; values are found by path after
            // LoadXML.
            XMLDocSupport doc = new XMLDocSupport("Params");
            doc.LoadXML(xml);

            // Every field is overwritten from the XML, so nothing from the object's earlier state
            // survives a load.
            mDateStart = doc.GetDateTime("/DateStart");
            mDateStop = doc.GetDateTime("/DateStop");
            mRapName = doc.GetString("/RapName");
            mMOID = doc.GetInt("/MOID");
            mVehicleName = doc.GetString("/VehicleName");
            mAggValue = doc.GetInt("/AggValue");
            mAggName = doc.GetString("/AggName");
        }

        public ReportMainParameter GetMainParameter()
        {
            ReportMainParameter obj = new ReportMainParameter();
            // ParamsList gets exactly one entry, the vehicle id. There is no check that a vehicle
            // has actually been chosen.
            obj.Type = ERepMainParamType.Car;
            obj.ParamsList = new List<int>();
            obj.ParamsList.Add(mMOID);

            return obj;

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

        /// <summary>
        /// AggValue and AggName are set independently. Nothing here keeps the name in step with the
        /// value, so a caller changing one should update the other.
        /// </summary>
        public int AggValue
        {
            get { return mAggValue; }
            set { mAggValue = value; }
        }

        public string AggName
        {
            get { return mAggName; }
            set { mAggName = value; }
        }
    }
}
