/*
 * Holds a vehicle type's database id and name.
 */
namespace Torlafen.BaseForms
{
    using System.Data.SqlTypes;

    public class BaseVehicleType
    {
        public SqlInt32 IdVehicleType;
        public string VehicleType;
    }
}
