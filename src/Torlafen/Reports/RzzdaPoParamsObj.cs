/*
 * Carries the parameters for one report: a date range, a report name, the chosen vehicle IDs, a
 * header description and a sum-or-intervals flag. The copy constructor duplicates another instance
 * after the base copy, and the two string methods turn the vehicle IDs into text through
 * AGS.IntListToStr.
 */
namespace Torlafen.Reports
{
    using System;
    using System.Linq;
    using System.Xml.Serialization;
    using Torlafen.Kernel;
    using System.Collections.Generic;

    public class RzzdaPoParamsObj : TTParamsObj, IReportParameters
    {
        private DateTime mDateStart;
        private DateTime mDateStop;
        private string mRapName = null!;

        public RzzdaPoParamsObj()
        {
            this.mDateStart = DateTime.Now;
            this.mDateStop = DateTime.Now;
            // Starts with an empty, non-null ID sequence so that the list conversions below have
            // something to enumerate.
            this.VehicleIds = Enumerable.Empty<int>();
        }

        public RzzdaPoParamsObj(RzzdaPoParamsObj obj)
            : base(obj)
        {
            SelParams = obj.SelParams;
            Sum = obj.Sum;
            this.mDateStart = obj.mDateStart;
            this.mDateStop = obj.mDateStop;
            this.mRapName = obj.mRapName;
            // The sequence reference is shared with the source object, not copied.
            this.VehicleIds = obj.VehicleIds;
        }

        public string GetVehiclesIDCommaString()
        {
            // A null sequence yields an empty string instead of calling AGS.
            if (this.VehicleIds != null)
                return AGS.IntListToStr(this.VehicleIds.ToList());
            else
                return string.Empty;
        }

        public string GetVehiclesIDCommaStringFilteredByTags()
        {
            // Hands the base filter both the ID list and its comma-string form, then renders the
            // filtered result the same way.
            return AGS.IntListToStr(base.GetLstMOsFromCarTags(this.VehicleIds.ToList(), this.GetVehiclesIDCommaString()));
        }

        public DateTime DateStart
        {
            get { return this.mDateStart; }
            set { this.mDateStart = value; }
        }

        public DateTime DateStop
        {
            get { return this.mDateStop; }
            set { this.mDateStop = value; }
        }

        public string RapName
        {
            get { return this.mRapName; }
            set { this.mRapName = value; }
        }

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

        public IEnumerable<int> VehicleIds { get; set; }

        /// <summary>Description of the chosen objects for the report header.</summary>
        public string SelParams { get; set; }

        /// <summary>true: one sum for the period; false: by intervals.</summary>
        public bool Sum { get; set; }
    }
}
