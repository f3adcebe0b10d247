/*
 * Holds the parameters for the route planning report: the date range, the report name, the
 * selected vehicle ids, a sum flag and a header selection text. The copy constructor carries all
 * of these over after the base copy. The id helpers turn the vehicle list into a comma string,
 * optionally narrowed through the base tag lookup. Text serialization does nothing here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torlafen.Kernel;
using Torlafen.RoutePlanning;

namespace Torlafen.RoutePlanning {
    public class RoptPoParamsObj : TTParamsObj, IReportParameters {

        /// <summary>
        /// Both dates start at the current moment, so a new object has equal start and stop until
        /// the caller sets them, and the vehicle ids start as an empty sequence rather than null.
        /// </summary>
        public RoptPoParamsObj() {
            mDateStart = DateTime.Now;
            mDateStop = DateTime.Now;
            VehicleIds = Enumerable.Empty<int>();
      }
        public RoptPoParamsObj(RoptPoParamsObj obj)
            : base(obj) {
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            mRapName = obj.mRapName;
            // Only the reference is assigned, so the copy enumerates the same sequence as the
            // source object.
            VehicleIds = obj.VehicleIds;
            Sum = obj.Sum;
            SelParams = obj.SelParams;
      }
        public string GetVehiclesIDCommaString()
        {
            // A null list gives an empty string instead of throwing.
            if (VehicleIds != null)
            {
                return AGS.IntListToStr(VehicleIds.ToList());
            }

            return String.Empty;
        }
        public string GetVehiclesIDCommaStringFilteredByTags()
        {            
            // Passes the ids to GetLstMOsFromCarTags both as a list and as their comma string,
            // then formats the returned list the same way.
            return AGS.IntListToStr(GetLstMOsFromCarTags(VehicleIds.ToList(), GetVehiclesIDCommaString()));         
        }

      #region Properties
      private DateTime mDateStart;
      public DateTime DateStart {
         get {
            return mDateStart;
         }
         set {
            mDateStart = value;
         }
      }
      private DateTime mDateStop;
      public DateTime DateStop {
         get {
            return mDateStop;
         }
         set {
            mDateStop = value;
         }
      }

      private string mRapName = null;
      public string RapName {
         get {
            return mRapName;
         }
         set {
            mRapName = value;
         }
      }

        
      #endregion


      /// <summary>
      /// Always returns an empty string, and Deserialize ignores its input, so none of these values
      /// survive a text round trip.
      /// </summary>
      public string Serialize() {

         return "";
      }

      public ReportMainParameter GetMainParameter() {
         return null;
      }

      public void Deserialize(string xml) {
      }


      public IEnumerable<int> VehicleIds { get; set; }
      // Summed report (RBSum) and the selection shown in the report header.
      public bool Sum { get; set; }
      public string SelParams { get; set; }
   }

}
