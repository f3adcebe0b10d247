/*
 * Carries the choices made on the RzcpPoParams form: date range, chosen vehicle ids, report name,
 * header text and the sum flag, next to members inherited from TTParamsObj. Its two helpers pass
 * the vehicle ids through AGS.IntListToStr, either as they are or after GetLstMOsFromCarTags.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Torlafen.Kernel;
using System.Xml.Serialization;


namespace Torlafen.Reports
{
    public class RzcpPoParamsObj : TTParamsObj, IReportParameters
    {
        DateTime mDateStart;
        DateTime mDateStop;
        string mRapName;

        public IEnumerable<Int32> VehicleIds { get; set; }

        public RzcpPoParamsObj()
        {
            // Both dates start at local now. The form overwrites them with UTC values from its
            // date range.
            mDateStart = DateTime.Now;
            mDateStop = DateTime.Now;
            

            // Starts as an empty sequence rather than null, so a fresh object yields an empty id
            // string.
            VehicleIds = Enumerable.Empty<Int32>();
        }

        public RzcpPoParamsObj(RzcpPoParamsObj obj)
            :base(obj)
        {
            // VehicleIds is copied by reference, so both objects share the same sequence instance.
            SelParams = obj.SelParams;
            Sum = obj.Sum;
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            mRapName = obj.mRapName;
            VehicleIds = obj.VehicleIds;
        }

        public string GetVehiclesIDCommaString()
        {
            // A null sequence, possible since the setter is public, gives String.Empty instead of
            // calling AGS.IntListToStr.
            if (VehicleIds != null)
            {
                return AGS.IntListToStr(VehicleIds.ToList());
            }
            else
            {
                return String.Empty;
            }
        }


        public string GetVehiclesIDCommaStringFilteredByTags()
        {
            // Passes GetLstMOsFromCarTags the ids both as a list and as the string built by
            // GetVehiclesIDCommaString, then converts its result with AGS.IntListToStr.
            return AGS.IntListToStr(GetLstMOsFromCarTags(VehicleIds.ToList(), GetVehiclesIDCommaString()));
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

        #region IReportParameters Members

        public string Serialize()
        {
            return "";
        }

        public ReportMainParameter GetMainParameter()
        {
            return null;
        }

        public void Deserialize(string xml)
        {
        }

        #endregion

        /// <summary>Description of the chosen objects for the report header.</summary>
        public string SelParams { get; set; }

        /// <summary>true: one sum for the period; false: by intervals.</summary>
        public bool Sum { get; set; }
    }
}
