/*
 * Sums a vehicle's expense items into a total and derives per-kilometre and per-hour costs from
 * its route length and time. It also holds the date range, report name and vehicle selection for
 * the AV_FUEL_PO report, whose default dates come from AGS.Reports and are converted to UTC.
 */
#region DLL import
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using Torlafen.DataTypes;
using FMExpenseTypes = BradeZaWebApi.Application.Shared.VehicleExpenses.FMExpenseTypes;
using System.Xml.Serialization;
using FentaTo.Log;
using DevComponents.DotNetBar.Controls;
 
#endregion

namespace Torlafen.Kernel
{
    #region FleetMgmt classes & methods

    public class SumItem
    {
        public FMExpenseTypes EType;
        public double Cost;
        public SumItem(FMExpenseTypes type, double cost) { EType = type; Cost = cost; }
    }

    /// <summary>
    /// Expense items for one vehicle, plus its route length and route time in seconds, from which
    /// the unit costs are derived.
    /// </summary>
    public class SumItemLst : List<SumItem>
    {
        public int IdVehicle;
        public string VehicleName = "";
        public double RouteLen;
        public int RouteTime;

        public double CarSum()
        {
            double sum = 0;
            foreach (SumItem si in this)
            {
                sum += si.Cost;
            }

            return sum;
        }

        /// <summary>
        /// Returns the cost of the first item of the given type rather than a sum over several
        /// items; returns 0 when none matches.
        /// </summary>
        public double GetTypeCost(FMExpenseTypes type)
        {
            double sum = 0;
            foreach (SumItem si in this)
            {
                if (si.EType == type)
                    return si.Cost;
            }

            return sum;
        }

        public double GetPercent(FMExpenseTypes type)
        {
            return 0;
        }

        public double RouteTimeH
        {
            // RouteTime is in seconds, so 5400 gives 1.5.
            get { return (double)RouteTime / 3600.0; }
        }

        public double Cost1km
        {
            get
            {
                double s = CarSum();
                double res = s;
                // With zero length the total is returned undivided instead of dividing by zero.
                // For example, a total of 300 over 150 km gives 2.
                if (RouteLen != 0)
                    res = s / RouteLen;
                return res;
            }
        }

        public double Cost1h
        {
            get
            {
                double s = CarSum();
                double res = s;
                // Follows the same rule for zero time; a total of 300 over 5400 s (1.5 h) gives
                // 200.
                if (RouteTimeH != 0)
                    res = s / RouteTimeH;
                return res;
            }
        }
    }

    #endregion

    #region Report parameters
  
    public class AvFuelPoParamsObj : IReportParameters
    {
        private DateTime    mDateStart;
        private DateTime    mDateStop;
        private string      mRapName;
        private int         mMOID;
        private string      mVehicleName;

        public AvFuelPoParamsObj()
        {
            // Defaults are looked up by the report symbol and converted with ToUniversalTime.
            mDateStart = AGS.Reports.DefaultStart("AV_FUEL_PO").ToUniversalTime();
            mDateStop = AGS.Reports.DefaultStop("AV_FUEL_PO").ToUniversalTime();
            mVehicleName = "";
            // Starts at -1 with an empty vehicle name.
            mMOID = -1;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public AvFuelPoParamsObj(AvFuelPoParamsObj obj)
        {
            // Copies the dates as they are, with no further UTC conversion.
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            mRapName = obj.mRapName;
            mVehicleName = obj.VehicleName;
            mMOID = obj.MOID;
        }

        #region IReportParameters Members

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
 
    #endregion
}
