/*
 * Holds report parameters for one vehicle and one area, plus a list of event conditions that
 * EventLogic joins. Each value lives in a private field behind a property that only reads or
 * writes it. The class is one of the IReportParameters types, and its copy constructor takes over
 * every field. Callers set the values through the properties after construction.
 */
using System;
using System.Collections.Generic;

using Torlafen.DataTypes;

namespace Torlafen.Kernel
{
    /// <summary>
    /// Report parameters for one vehicle and area, with event conditions combined by EventLogic.
    /// </summary>
    public class RstZzPoParamsObj : IReportParameters
    {
        /// <summary>
        /// Each of these backing fields is read and written only through the property of the same
        /// name.
        /// </summary>
        private DateTime mDateStart;
        private DateTime mDateStop;
        private string mRapName;
        private int mMOID;
        private string mVehicleName;
        private int mIdArea;
        private string mAreaName;
        /// <summary>
        /// Alternative is set by the constructor; see EventLogic.
        /// </summary>
        private EEventLogic mEventLogic;
        /// <summary>
        /// A null list means that no list was assigned, which is distinct from an empty list.
        /// </summary>
        private List<EventConditionObj> mEvents;

        /// <summary>
        /// -1 IDs mean not set; Events stays null until assigned, and event logic defaults to
        /// Alternative.
        /// </summary>
        public RstZzPoParamsObj()
        {
            mDateStart = DateTime.Now;
            mDateStop = DateTime.Now;
            mVehicleName = "";
            mMOID = -1;
            mIdArea = -1;
            mAreaName = "";
            mEventLogic = EEventLogic.Alternative;
            mEvents = null;
        }

        /// <summary>
        /// Copies the events into a new list that holds the same objects, and keeps null as null.
        /// </summary>
        public RstZzPoParamsObj(RstZzPoParamsObj obj)
        {
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            // Values and strings are copied directly, and only the events list needs its own
            // handling below.
            mRapName = obj.mRapName;
            mVehicleName = obj.mVehicleName;
            mMOID = obj.mMOID;
            mIdArea = obj.mIdArea;
            mAreaName = obj.mAreaName;
            mEventLogic = obj.mEventLogic;

            if (obj.mEvents != null)
            {
                mEvents = new List<EventConditionObj>(obj.mEvents);
            }
            else
            {
                mEvents = null;
            }
        }

        public DateTime DateStart
        {
            get
            {
                return mDateStart;
            }
            set
            {
                mDateStart = value;
            }
        }

        public DateTime DateStop
        {
            get
            {
                return mDateStop;
            }
            set
            {
                mDateStop = value;
            }
        }

        public string RapName
        {
            get
            {
                return mRapName;
            }
            set
            {
                mRapName = value;
            }
        }



        public string Serialize()
        {
            return "";
        }
        public ReportMainParameter GetMainParameter() { return null; }
        public void Deserialize(string xml)
        {
        }

        /// <summary>
        /// Stays -1 until a vehicle is assigned.
        /// </summary>
        public int MOID
        {
            get
            {
                return this.mMOID;
            }
            set
            {
                this.mMOID = value;
            }
        }

        public string VehicleName
        {
            get
            {
                return this.mVehicleName;
            }
            set
            {
                this.mVehicleName = value;
            }
        }

        /// <summary>
        /// Starts as an empty string, not null.
        /// </summary>
        public string AreaName
        {
            get
            {
                return this.mAreaName;
            }
            set
            {
                this.mAreaName = value;
            }
        }

        /// <summary>
        /// Stays -1 until an area is assigned.
        /// </summary>
        public int IdArea
        {
            get
            {
                return mIdArea;
            }
            set
            {
                mIdArea = value;
            }
        }

        /// <summary>
        /// The rule that joins the Events conditions.
        /// </summary>
        public EEventLogic EventLogic
        {
            get
            {
                return mEventLogic;
            }
            set
            {
                mEventLogic = value;
            }
        }

        /// <summary>
        /// The getter and setter pass the list by reference, so changes made through a returned
        /// list reach this object.
        /// </summary>
        public List<EventConditionObj> Events
        {
            get
            {
                return mEvents;
            }
            set
            {
                mEvents = value;
            }
        }

    }
}
