/*
 * Holds one vehicle's identity, registration and fuel data as public fields, using SqlTypes for
 * values that may be database NULL. It also has helpers for display text and for telling whether
 * its fuel is a gas.
 */
using System.Windows.Forms;
using System.Data.SqlTypes;
using System.Data.SqlClient;

using System.Collections.Generic;

using FentaTo.Log;

using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.LangTools;

namespace Torlafen.FleetMgr
{
    public class BaseVehicle
    {
        public SqlInt32 IdMeasureObject;    //*
        public string UniqName;         //1
        public int IdOwner;             //1
        public string GlobalID;         //1
        public SqlString Vin;           //1
        public SqlString EngineNr;      //1
        public SqlString FuelCard;      //1
        public SqlString WarrantyCard;  //1
        public SqlString TradeMark;
        public SqlString ModelName;
        public SqlString RegistrationNr;
        public SqlInt16 IdFuel;
        public SqlInt32 IdDocOut;
        public SqlInt32 IdDocIn;
        public SqlString NrEvidence;
        public SqlInt32 EngineCapacity;
        public SqlString InsuranceNr;

        /// <summary>
        /// Turns a database NULL into an empty string instead of the null text the SqlTypes' own
        /// ToString returns.
        /// </summary>
        public string ToString(INullable obj)
        {
            if (obj.IsNull)
                return "";
            return obj.ToString();
        }

        /// <summary>
        /// A null IdFuel or any fuel other than the five gas kinds listed gives false.
        /// </summary>
        public bool IsGasInstall()
        {
            if (!IdFuel.IsNull)
            {
                EFuelType fuel = (EFuelType)IdFuel.Value; 
                switch (fuel)
                {
                    case EFuelType.CNG:
                    case EFuelType.Methane:
                    case EFuelType.NaturalGas:
                    case EFuelType.EflintGas:
                    case EFuelType.LPG:
                        return true;
                }
            }
            return false;
        }

        public int IdMOType = 1;
        /// <summary>
        /// The 10 is only the initial capacity, not a limit on the number of tags.
        /// </summary>
        public List<string> VehicleTags = new List<string>(10); 
    }
}
