/*
 * Holds the filter settings for this report: the date range, report name, vehicle id and name,
 * area id and name, event logic and selected alarm types. A new object starts with both dates at
 * the current time, -1 for the vehicle and area ids, empty names, Alternative logic and no alarm
 * list. The copy constructor duplicates every field. Serialize, Deserialize and GetMainParameter
 * carry no data, so these settings are not persisted through IReportParameters. The area fields
 * are set only by the constructors and have no property.
 */
using System;
using System.Collections.Generic;
using Torlafen.Kernel;

namespace Torlafen.Alarms
{
    public class RastPoParamsObj : IReportParameters
    {
        private DateTime mDateStart;
        private DateTime mDateStop;
        private string mRapName;
        private int mMOID;
        private string mVehicleName;
        private int mIdArea;
        private string mAreaName;
        private EEventLogic mEventLogic;
        /// <summary>
        /// Can be null, and the copy constructor keeps null as null rather than turning it into an
        /// empty list.
        /// </summary>
        private List<AlarmTypeObj> mAlarms;

        public RastPoParamsObj()
        {
            // DateTime.Now is read twice, so the start and stop times can differ by a few ticks.
            mDateStart = DateTime.Now;
            mDateStop = DateTime.Now;
            mVehicleName = "";
            mMOID = -1;
            mIdArea = -1;
            mAreaName = "";
            mEventLogic = EEventLogic.Alternative;
            mAlarms = null;
        }

        /// <summary>
        /// Copy constructor; the alarm list is copied into a new list, so changing the list in one
        /// object does not change the other, though both still hold the same AlarmTypeObj items.
        /// </summary>
        public RastPoParamsObj(RastPoParamsObj obj)
        {
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            mRapName = obj.mRapName;
            mVehicleName = obj.mVehicleName;
            mMOID = obj.mMOID;
            mIdArea = obj.mIdArea;
            mAreaName = obj.mAreaName;
            mEventLogic = obj.mEventLogic;
            // A null alarm list stays null in the copy, so callers can still tell "no list" apart
            // from an empty list.
            if (obj.mAlarms != null)
                mAlarms = new List<AlarmTypeObj>(obj.mAlarms);
            else
                mAlarms = null;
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

        public string Serialize()
        {
            // Always returns an empty string, whatever the field values are.
            return "";
        }
        
        public ReportMainParameter GetMainParameter()
        {
            return null;
        }

        /// <summary>
        /// The xml argument is ignored, so deserializing leaves every field unchanged.
        /// </summary>
        public void Deserialize(string xml)
        {
           
        }

        public int MOID
        {
            get
            {
                return mMOID;
            }
            set
            {
                mMOID = value;
            }
        }

        public string VehicleName
        {
            get
            {
                return mVehicleName;
            }
            set
            {
                mVehicleName = value;
            }
        }

        public EEventLogic EventLogic
        {
            get { return mEventLogic; }
            set { mEventLogic = value; }
        }

        public List<AlarmTypeObj> Alarms
        {
            get { return mAlarms; }
            set { mAlarms = value; }
        }
    }
}
