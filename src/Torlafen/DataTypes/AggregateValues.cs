namespace Torlafen.DataTypes
{
    /// <summary>
    /// Predefined rows of AggregationValues (idAggregateValue): the server aggregates routes under 1 and
    /// area entries and exits under 4.
    /// </summary>
    public enum AggregateValues
    {
        MovingVehicle = 1,
        WorkVehicle = 2,
        PerfectVehicle = 3,
        aggInArea = 4,
        /// <summary>The fuel aggregations' built-in choice: the last value of the level.</summary>
        LastValue = 5,
    }
}
