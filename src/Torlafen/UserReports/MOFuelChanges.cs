using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Torlafen.UserReports
{
    /// <summary>
    /// The refuellings of one tank (aggregation) of one vehicle in the TANK_GS report: its summary
    /// row, the refuellings in time order and the last refuelling before the period (First).
    /// </summary>
    class MOFuelChanges
    {
        public TankGSItem Summary = new TankGSItem();
        public List<TankGSItem> Items = new List<TankGSItem>();
        public TankGSItem First;
    }

    /// <summary>
    /// A fuel level change found by the tracking data (table FuelChanges): time, value, the levels
    /// before and after, its place and whether it was accepted.
    /// </summary>
    class FuelChangeItem
    {
        public int IdFuelAgg;
        public int IdFuelChange;
        public DateTime ChangeStart;
        public DateTime ChangeStop;
        public double Value;
        public bool Accepted;
        public double? Latitude;
        public double? Longitude;
        public double LevelStart;
        public double LevelStop;
        public int IdParameter;
        public string ParamName = "";
        public string Description = "";
    }

    /// <summary>
    /// A refuelling booked as a fleet expense (table FMVehicleExpenses). XmlParams holds the
    /// expense's extra values (ExtraExpenseParams: Counter, FuelType, Full, InvoiceNumber).
    /// </summary>
    class FuelFleetTank
    {
        public int IdVehicleExpense;
        public DateTime TankTime;
        public double Value;
        public int? IdWorker;
        public string WorkerName = "";
        public string Description = "";
        public string XmlParams = "";
        public double? Latitude;
        public double? Longitude;

        /// <summary>The odometer written with the expense; null when missing or not a number.</summary>
        public double? TankFleetCounter
        {
            get
            {
                if (string.IsNullOrEmpty(XmlParams))
                    return null;
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(XmlParams);
                    XmlNode node = doc.DocumentElement == null ? null : doc.DocumentElement.SelectSingleNode("Counter");
                    double counter;
                    if (node != null && double.TryParse(node.InnerText.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out counter))
                        return counter;
                }
                catch (XmlException)
                {
                }
                return null;
            }
        }
    }

    /// <summary>
    /// A vehicle's tank capacity and the allowed difference between sensor and booking, in percent
    /// of the capacity and in litres.
    /// </summary>
    class FuelPrecision
    {
        public double? FuelPrecisionPercent;
        public double? CapacityPrecision;
        public int TanksCapacity;
    }
}
