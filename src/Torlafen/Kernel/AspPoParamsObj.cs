/*
 * Holds the parameters of a vehicle parameter report: the date range, report name, vehicle,
 * fuel-change data and a list of ParameterObjExt. InitializeParamsLst lays the parameters out in a
 * flat row of value fields, giving each a start position and width and storing the total width in
 * ParamsValuesCnt. ResetActualValues restores each parameter's current flag and RFID state from
 * its First* copies. ParamList must be set before either method is called, because both iterate it
 * directly. Serialize, Deserialize and GetMainParameter do no work here.
 */
using System;
using System.Collections.Generic;
using Torlafen.DataTypes;
using Torlafen.Utils;

namespace Torlafen.Kernel
{
    public class AspPoParamsObj : IReportParameters
    {
        private DateTime mDateStart;
        private DateTime mDateStop;
        private string mRapName;
        private List<ParameterObjExt> mParamList;
        private string mVehicleName;
        private int mMOID;
        private int mParamsValuesCnt;
        private int mIdFuelChange;
        private Torlafen.Kernel.FuelChangeInfo mFCInfo;

        public AspPoParamsObj()
        {
            mDateStart = DateTime.Now;
            mDateStop = DateTime.Now;
            mVehicleName = "";
            // MOID and ParamsValuesCnt start at -1, and ParamsValuesCnt keeps that value until
            // InitializeParamsLst runs.
            mMOID = -1;
            mParamList = null;
            mParamsValuesCnt = -1;
            mIdFuelChange = 0;
        }

        /// <summary>
        /// Copy constructor. The parameter list is a new list that holds the same ParameterObjExt
        /// objects, so changes to items are shared. FuelChangeInfo is not copied, and
        /// a null ParamList on the source throws.
        /// </summary>
        public AspPoParamsObj(AspPoParamsObj obj)
        {
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            mRapName = obj.mRapName;
            mVehicleName = obj.mVehicleName;
            mMOID = obj.mMOID;
            mParamList = new List<ParameterObjExt>(obj.mParamList);
            mParamsValuesCnt = obj.mParamsValuesCnt;
            mIdFuelChange = obj.mIdFuelChange;
            DataInterval = obj.DataInterval;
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



        /// <summary>
        /// Returns an empty string, Deserialize ignores its input and GetMainParameter returns
        /// null, so no report state passes through these interface members.
        /// </summary>
        public string Serialize()
        {
            return "";
        }
        public ReportMainParameter GetMainParameter() { return null; }
        public void Deserialize(string xml)
        {
        }

        public List<ParameterObjExt> ParamList
        {
            get
            {
                return mParamList;
            }
            set
            {
                mParamList = value;
            }
        }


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

        public int ParamsValuesCnt
        {
            get
            {
                return this.mParamsValuesCnt;
            }
            set
            {
                this.mParamsValuesCnt = value;
            }
        }

        public int IdFuelChange
        {
            get
            {
                return this.mIdFuelChange;
            }
            set
            {
                this.mIdFuelChange = value;
            }
        }

        public FuelChangeInfo FuelChangeInfo
        {
            get { return this.mFCInfo; }
            set { this.mFCInfo = value; }
        }

        public DataInterval DataInterval { get; set; }

        /// <summary>
        /// Copies FirstValue into ActualValue and each First* RFID field into its current
        /// counterpart for every parameter. It throws if ParamList is null.
        /// </summary>
        public void ResetActualValues()
        {
            foreach (ParameterObjExt o in mParamList)
            {
                o.ActualValue = o.FirstValue;
                o.RFIDStop = o.FirstRFIDStop;
                o.RFIDValue = o.FirstRFIDValue;
                o.RFIDIdTable = o.FirstRFIDIdTable;
                o.RFIDIdObject = o.FirstRFIDIdObject;
            }
        }

        /// <summary>
        /// Widths per type are GPS 2, RFID 4, accelerations 3 and any other type 1. For [GPS, RFID,
        /// speed] the FirstFieldPos values are 0, 2 and 6, and ParamsValuesCnt becomes 7. List
        /// order decides the positions.
        /// </summary>
        public void InitializeParamsLst()
        {
            int firstPos = 0;
            foreach (ParameterObjExt o in mParamList)
            {
                if (o.ParamType == ParamTypes.GPS_KOORD)
                {
                    o.FieldsCnt = 2;
                    o.FirstFieldPos = firstPos;
                    firstPos += 2;
                }
                else if (o.ParamType == ParamTypes.RFID)
                {
                    o.FieldsCnt = 4;
                    o.FirstFieldPos = firstPos;
                    firstPos += 4;
                }
                else if (o.ParamType == ParamTypes.ACCELERATIONS)
                {
                    o.FieldsCnt = 3;
                    o.FirstFieldPos = firstPos;
                    firstPos += 3;
                }
                else
                {
                    o.FieldsCnt = 1;
                    o.FirstFieldPos = firstPos;
                    firstPos++;
                }
            }
            // The total width lets callers size the value row that holds all parameters.
            mParamsValuesCnt = firstPos;
        }
    }
}
