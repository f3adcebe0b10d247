/*
 * Holds a vehicle model's id, trade-mark id and name.
 */
namespace Torlafen.BaseForms
{
    using System.Data.SqlTypes;

    public class BaseVehicleModel
    {
        public SqlInt32 IdVehicleModel;
        public SqlInt32 IdTradeMark;
        public string VehicleModel;
    }
}
