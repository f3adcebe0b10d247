namespace Torlafen.DataTypes
{
    /// <summary>
    /// Aggregation module a status or a recalculation request is about (the aggregation server
    /// recalculates Event and Fuel by aggregation ID; cModuleAll is refused as a request).
    /// </summary>
    public enum AggregationModules
    {
        cModuleAll = 0,
        Event = 1,
        Fuel = 2,
    }
}
