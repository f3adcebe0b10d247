using System.Collections.Generic;
using Torlafen.DataTypes;

namespace BradeZa.VehicleParameters
{
    public interface IVehicleParameter
    {
        int Id { get; }
        string Name { get; }
        ParamTypes Type { get; }
        SensorTypes SensorType { get; }
        /// <summary>
        /// Id of aggregation type which can contain this parameter (can be null)
        /// </summary>
        int? AggregationId { get; }
    }

    /// <summary>
    /// Vsechny metody potrebujici z DB cist Vehicle Parameters by mely byt dostupne pres tento reader.
    /// </summary>
    public interface IVehicleParametersReader
    {
        /// <summary>
        /// Returns all parameters of the given vehicle.
        /// </summary>
        IEnumerable<IVehicleParameter> GetParameters(Vehicle.IVehicle forVehicle);
    }
}
