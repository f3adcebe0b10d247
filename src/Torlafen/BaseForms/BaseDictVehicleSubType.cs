/*
 * Holds a vehicle subtype's id, vehicle type id and name.
 */
namespace Torlafen.BaseForms
{
    using System.Data.SqlTypes;

    public class BaseDictVehicleSubType
    {
        public SqlInt32 Id;
        public SqlInt32 IdVehicleType;
        public string Name;
    }
}
