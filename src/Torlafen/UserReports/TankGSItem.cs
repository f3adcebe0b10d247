/*
 * Holds one refuelling entry for a measured object, together with its aggregation id, shift,
 * driver and location text. The entry is backed either by a GPS fuel change (FuelChange) or by a
 * fleet tank record (FuelFleet). Each time property reads FuelChange when it is set and otherwise
 * falls back to FuelFleet.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.Organizer;
using Torlafen.Analisys;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using FentaTo;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.LangTools;
using Torlafen.MapControl;
using Torlafen.Maps;
using Torlafen.GpsReports;
using Torlafen.ResData;

namespace Torlafen.UserReports
{
    #region TankGS

    class TankGSItem
    {
        public int IdMeasureObject;
        public int IdAggregation;
        public double Count;
        public StringBuilder ClientAreas = new StringBuilder("");
        public FuelChangeItem FuelChange;
        public FuelFleetTank FuelFleet;
        public ERowType RowType;

        public string TankLocalizeHtml = "";
        public string TankLocalize = "";

        public ShiftData Shift;
        public BradeZa.Vehicle.IVehicleDriver Driver;

        /// <summary>
        /// Needs FuelChange or FuelFleet to be set; when FuelChange is null, FuelFleet is read.
        /// </summary>
        public DateTime TankTime 
        {
            get
            {
                if (FuelChange != null)
                    return FuelChange.ChangeStart;
                return FuelFleet.TankTime;
            }
        }

        /// <summary>
        /// For a fuel change this is the change's stop time, while SecondTankTime is its start. For
        /// a fleet record, all three time properties return the same TankTime.
        /// </summary>
        public DateTime FirstTankTime
        {
            get
            {
                if (FuelChange != null)
                    return FuelChange.ChangeStop;
                return FuelFleet.TankTime;
            }
        }
        public DateTime SecondTankTime
        {
            get
            {
                if (FuelChange != null)
                    return FuelChange.ChangeStart;
                return FuelFleet.TankTime;
            }
        }
    }
    #endregion
}
