/*
 * Extends ParameterObj with report layout and runtime state. It records where the parameter's
 * values sit in a flat value row (FirstFieldPos and FieldsCnt, assigned by
 * AspPoParamsObj.InitializeParamsLst), a current flag and a first flag, a series number, and
 * current and first copies of the RFID fields. GetParamColumns builds DataColumn definitions for
 * the parameter from its type, and its column count does not follow FieldsCnt: RFID gets one
 * string column while the layout reserves four fields.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Torlafen.DataTypes;

namespace Torlafen.Kernel
{
    public class ParameterObjExt : ParameterObj
    {
        /// <summary>
        /// -1 means no position has been assigned yet, and the width defaults to one field.
        /// </summary>
        private int mFirstFieldPos = -1;
        private int mFieldsCnt = 1;

        public ParameterObjExt() { }
        /// <summary>
        /// Copies only the listed base properties, so layout, flags, series number and RFID state
        /// keep their defaults.
        /// </summary>
        public ParameterObjExt(ParameterObj obj)
        {
            Name = obj.Name;
            IdMObject = obj.IdMObject;
            IdJm = obj.IdJm;
            JmSymbol = obj.JmSymbol;
            ParamType = obj.ParamType;
            Archived = obj.Archived;
            Index = obj.Index;
        }
        public int FirstFieldPos
        {
            get { return mFirstFieldPos; }
            set { mFirstFieldPos = value; }
        }
        public int FieldsCnt
        {
            get { return mFieldsCnt; }
            set { mFieldsCnt = value; }
        }


        /// <summary>
        /// Both flags start true, and ResetActualValues copies FirstValue back into ActualValue.
        /// </summary>
        private bool mFirstValue = true;
        public bool FirstValue
        {
            get { return mFirstValue; }
            set { mFirstValue = value; }
        }

        private bool mActualValue = true;
        public bool ActualValue
        {
            get { return mActualValue; }
            set { mActualValue = value; }
        }
        
        //redni broj za graf
        private int mSeriesNo = -1;
        public int SeriesNo
        {
            get { return mSeriesNo; }
            set { mSeriesNo = value; }
        }

        #region RFID

        DateTime mRFIDStop = DateTime.MinValue;
        public DateTime RFIDStop
        {
            get { return this.mRFIDStop; }
            set { this.mRFIDStop = value; }
        }

        long mRFIDValue;
        public long RFIDValue
        {
            get { return this.mRFIDValue; }
            set { this.mRFIDValue = value; }
        }

        short mRFIDIdTable;
        public short RFIDIdTable
        {
            get { return this.mRFIDIdTable; }
            set { this.mRFIDIdTable = value; }
        }

        int mRFIDIdObject;
        public int RFIDIdObject
        {
            get { return this.mRFIDIdObject; }
            set { this.mRFIDIdObject = value; }
        }

        /// <summary>
        /// The First* RFID fields are what ResetActualValues restores from. ResetRFID clears only
        /// the current fields.
        /// </summary>
        DateTime mFirstRFIDStop = DateTime.MinValue;
        public DateTime FirstRFIDStop
        {
            get { return this.mFirstRFIDStop; }
            set { this.mFirstRFIDStop = value; }
        }

        long mFirstRFIDValue;
        public long FirstRFIDValue
        {
            get { return this.mFirstRFIDValue; }
            set { this.mFirstRFIDValue = value; }
        }

        short mFirstRFIDIdTable;
        public short FirstRFIDIdTable
        {
            get { return this.mFirstRFIDIdTable; }
            set { this.mFirstRFIDIdTable = value; }
        }

        int mFirstRFIDIdObject;
        public int FirstRFIDIdObject
        {
            get { return this.mFirstRFIDIdObject; }
            set { this.mFirstRFIDIdObject = value; }
        }

        #endregion RFID

        /// <summary>
        /// Column names end with Index so that several parameters can share one table; a GPS
        /// parameter with Index 3 gives lon3 and lat3. Types are checked in order: RFID, GPS,
        /// accelerations, binary, and anything else gets one double column.
        /// </summary>
        public List<DataColumn> GetParamColumns()
        {
            List<DataColumn> retVal = new List<DataColumn>();

            DataColumn col;
            if (ParamType == ParamTypes.RFID)
            {
                col = new DataColumn(String.Format("RFIDValue{0}", Index), Type.GetType("System.String"));
                retVal.Add(col);
                return retVal;
            }

            if (ParamType == ParamTypes.GPS_KOORD)
            {
                col = new DataColumn(String.Format("lon{0}", Index), Type.GetType("System.Double"));
                retVal.Add(col);

                col = new DataColumn(String.Format("lat{0}", Index), Type.GetType("System.Double"));
                retVal.Add(col);
                return retVal;
            }

            if (ParamType == ParamTypes.ACCELERATIONS)
            {
                col = new DataColumn(String.Format("maxAccelerating{0}", Index), Type.GetType("System.Int16"));
                retVal.Add(col);

                col = new DataColumn(String.Format("maxDecelerating{0}", Index), Type.GetType("System.Int16"));
                retVal.Add(col);

                col = new DataColumn(String.Format("maxAccelTurn{0}", Index), Type.GetType("System.Int16"));
                retVal.Add(col);
                return retVal;
            }



            // SPOILER, UK_TOTAL and UK_SENSOR are the binary types and get an Int32 "bin" column
            // instead of a double.
            if (ParamIsBinary())
            {
                col = new DataColumn(String.Format("bin{0}", Index), Type.GetType("System.Int32"));
                retVal.Add(col);
                return retVal;
            }

            col = new DataColumn(String.Format("parametr{0}", Index), Type.GetType("System.Double"));
            retVal.Add(col);
            return retVal;
        }

        public bool ParamIsBinary()
        {
            if (ParamType == ParamTypes.SPOILER || ParamType == ParamTypes.UK_TOTAL || ParamType == ParamTypes.UK_SENSOR)
                return true;
            return false;
        }

        /// <summary>
        /// Zeros the current RFID value and ids and sets the stop time to DateTime.MinValue. The
        /// First* copies stay unchanged.
        /// </summary>
        public void ResetRFID()
        {
            mRFIDIdObject = 0;
            mRFIDIdTable = 0;
            mRFIDValue = 0;
            mRFIDStop = DateTime.MinValue;
        }
    }
}
