using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.Organizer;
using Torlafen.UserReports;

namespace Torlafen.Reports
{
    /// <summary>
    /// The refuellings of one tank (aggregation) of one vehicle in the RZTU_POL report: its summary
    /// row, the sensor changes and booked purchases in time order, and the last refuelling before
    /// the period (First).
    /// </summary>
    class MOFuelChanges
    {
        public RztuPolItem Summary = new RztuPolItem();
        public List<RztuPolItem> Items = new List<RztuPolItem>();
        public RztuPolItem First;
    }

    /// <summary>
    /// A refuelling booked as a fleet expense, as TANK_GS reads it, with the expense's mark of a
    /// full tank (the Full element of its ExtraExpenseParams); a purchase that does not say so is
    /// not a full fill.
    /// </summary>
    class FuelFleetTank : Torlafen.UserReports.FuelFleetTank
    {
        public bool Full
        {
            get
            {
                if (string.IsNullOrEmpty(XmlParams))
                    return false;
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(XmlParams);
                    XmlNode node = doc.DocumentElement == null ? null : doc.DocumentElement.SelectSingleNode("Full");
                    bool full;
                    return node != null && bool.TryParse(node.InnerText.Trim(), out full) && full;
                }
                catch (XmlException)
                {
                    return false;
                }
            }
        }
    }

    /// <summary>
    /// One refuelling of a vehicle's tank in RZTU_POL, taken from the sensor (FuelChange), from a
    /// booked purchase (FuelFleet) or from both, with the values between it and the refuelling
    /// before (BT).
    /// </summary>
    class RztuPolItem
    {
        public int IdMeasureObject;
        public int IdAggregation;
        public ERowType RowType;
        public FuelChangeItem FuelChange;
        public FuelFleetTank FuelFleet;
        public ShiftData Shift;

        /// <summary>The counter at the refuelling: engine hours, else the odometer (CounterType); -1 when neither.</summary>
        public double Counter;
        public CounterTypes CounterType;
        /// <summary>Counter difference since the refuelling before.</summary>
        public double? LenBT;
        /// <summary>Work time (seconds) and fuel used since the refuelling before.</summary>
        public int? TimeBT;
        public double? UsedFuelBT;
        /// <summary>Fuel bought and distance between full fills.</summary>
        public double? UsedFuelFleetBT;
        public double? LenFleetBT;
        /// <summary>Purchases at one counter reading summed, and the counter distance since the purchase before.</summary>
        public double? TankFleetSum;
        public double? LenFleetBTSum;

        public int? IdWorker;
        public string WorkerName = "";
        public EDriverSourceType? DriverSourceType;

        public StringBuilder ClientAreas = new StringBuilder("");
        public string TankLocalizeHtml = "";
        public string TankLocalize = "";

        /// <summary>The start of the sensor change, else the purchase time.</summary>
        public DateTime TankTime
        {
            get
            {
                if (FuelChange != null)
                    return FuelChange.ChangeStart;
                return FuelFleet.TankTime;
            }
        }

        /// <summary>Where the interval after this refuelling begins: the end of the sensor change, else the purchase time.</summary>
        public DateTime? FirstTankTime
        {
            get
            {
                if (FuelChange != null)
                    return FuelChange.ChangeStop;
                if (FuelFleet != null)
                    return FuelFleet.TankTime;
                return null;
            }
        }

        /// <summary>Where the interval before this refuelling ends: the start of the sensor change, else the purchase time.</summary>
        public DateTime? SecondTankTime
        {
            get
            {
                if (FuelChange != null)
                    return FuelChange.ChangeStart;
                if (FuelFleet != null)
                    return FuelFleet.TankTime;
                return null;
            }
        }
    }
}
