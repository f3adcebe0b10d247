/*
 * Holds the parameters of one report: a date range, report name, vehicle id and name, area id and
 * name, selected alarm types and a days flag. It converts them to and from XML. Alarms are written
 * as their Index values and turned back into AlarmTypeObj items through the alarm-type cache. The
 * copy constructor gives an independent alarm list. GetMainParameter exposes the vehicle as the
 * report's main parameter.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Torlafen.Utils;

namespace Torlafen.Kernel
{
    public class RasPoParamsObj : IReportParameters
    {
        private DateTime mDateStart;
        private DateTime mDateStop;
        private string mRapName;
        private int mMOID;
        private string mVehicleName;
        private int mIdArea;
        private string mAreaName;
        private List<AlarmTypeObj> mAlarms;
        private bool mWithDays;

        /// <summary>
        /// Both dates start at the current time, and MOID and IdArea start at -1. mRapName is left
        /// null.
        /// </summary>
        public RasPoParamsObj()
        {
            this.mDateStart = DateTime.Now;
            this.mDateStop = DateTime.Now;
            this.mVehicleName = "";
            this.mMOID = -1;
            this.mIdArea = -1;
            this.mAreaName = "";
            this.mAlarms = null;
            this.mWithDays = false;
        }

        public RasPoParamsObj(RasPoParamsObj obj)
        {
            this.mDateStart = obj.mDateStart;
            this.mDateStop = obj.mDateStop;
            this.mRapName = obj.mRapName;
            this.mVehicleName = obj.mVehicleName;
            this.mMOID = obj.mMOID;
            this.mIdArea = obj.mIdArea;
            this.mAreaName = obj.mAreaName;
            if (obj.mAlarms != null)
            {
                // A new list holding the same AlarmTypeObj items, so adding or removing alarms on
                // the copy leaves the source list unchanged.
                this.mAlarms = new List<AlarmTypeObj>(obj.mAlarms);

            }
            else
            {
                this.mAlarms = null;
            }
            this.mWithDays = obj.mWithDays;
        }

        public DateTime DateStart
        {
            get{ return mDateStart; }
            set{ mDateStart = value; }
        }

        public DateTime DateStop
        {
            get{ return mDateStop; }
            set{ mDateStop = value; }
        }
        public string RapName
        {
            get { return mRapName; }
            set { mRapName = value; }
        }
        #region IReportParameters Members

        /// <summary>
        /// Dates go through PutValuePL and the other values through PutValue. The SelectedAlarms
        /// node is always written. It stays empty when mAlarms is null and otherwise holds one
        /// AlarmId child per alarm, carrying its Index.
        /// </summary>
        public string Serialize()
        {
            Torlafen.Utils.XMLDocSupport doc = new Utils.XMLDocSupport("Params");
            doc.InitDocument();

            doc.PutValuePL("/DateStart", mDateStart);
            doc.PutValuePL("/DateStop", mDateStop);
            doc.PutValue("/RapName", mRapName);
            doc.PutValue("/MOID", mMOID);
            doc.PutValue("/VehicleName", mVehicleName);
            doc.PutValue("/IdArea", mIdArea);
            doc.PutValue("/AreaName", mAreaName);
            doc.PutValue("/WithDays", mWithDays); 

            XmlNode nAlarms = doc.CreateNode("/SelectedAlarms");
            if (mAlarms != null)
            {
                foreach (AlarmTypeObj item in mAlarms)
	            {
                    doc.CreateNode(nAlarms, XmlNodeType.Element, "AlarmId", item.Index.ToString());
                }
            }

            return doc.DocumentRootXML;
        }

        /// <summary>
        /// AlarmId texts that ConvertToMyInt cannot turn into a number are skipped. An empty
        /// SelectedAlarms node gives an empty list, so null alarms become an empty list after a
        /// round trip. Alarms end up null if the alarm-type cache is not available.
        /// </summary>
        public void Deserialize(string xml)
        {
            XMLDocSupport doc = new XMLDocSupport();
            doc.LoadXML(xml);

            mDateStart = doc.GetDateTime("/DateStart");
            mDateStop = doc.GetDateTime("/DateStop");
            mRapName = doc.GetString("/RapName");
            mMOID = doc.GetInt("/MOID");
            mVehicleName = doc.GetString("/VehicleName");
            mIdArea = doc.GetInt("/IdArea");
            mAreaName = doc.GetString("/AreaName");
            mWithDays = doc.GetBool("/WithDays");

            List<int> alarmIds = new List<int>();
            foreach (XmlNode item in doc.SelectNodes("/SelectedAlarms/AlarmId")) 
            {
                int? alarmId = TTParamsObj.ConvertToMyInt(item.InnerText);
                if (alarmId.HasValue)
                {
                    alarmIds.Add(alarmId.Value);
                }
            }
            mAlarms = CreateAlarmsList(alarmIds);
        }

        /// <summary>
        /// Always a Car parameter with exactly one id, the MOID, which is still -1 if it was never
        /// set.
        /// </summary>
        public ReportMainParameter GetMainParameter()
        {
            ReportMainParameter obj = new ReportMainParameter();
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

        public List<AlarmTypeObj> Alarms
        {
            get { return mAlarms; }
            set { mAlarms = value; }
        }

        public bool WithDays
        {
            get { return mWithDays; }
            set { mWithDays = value; }
        }

        /// <summary>
        /// Returns null when the alarm-type cache is not available. Otherwise it adds whatever
        /// TryGetItem returns for each id, in input order, with no filtering.
        /// </summary>
        internal static List<AlarmTypeObj> CreateAlarmsList(List<int> alarmsList)
        {
            List<AlarmTypeObj> list = new List<AlarmTypeObj>();

            AlarmTypeCache alCash = AGS.CacheMgr.GetCache(DataTypes.CardFiles.AlarmType) as AlarmTypeCache;
            if (alCash == null) return null;

            foreach (int alarm in alarmsList)
            {
                AlarmTypeObj bp = alCash.TryGetItem(alarm);
                list.Add(bp);
            }

            return list;
        }
    }
}
