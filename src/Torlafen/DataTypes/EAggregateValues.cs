namespace Torlafen.DataTypes
{
    /// <summary>
    /// Built-in aggregation values (idAggregateValue of the rows AggregationValues is seeded with).
    /// </summary>
    public enum EAggregateValues
    {
        Moving = 1,
        // The reports ask for the work time under 1 (@idWorkAgg), the aggregation of the vehicle's moving.
        WORK = Moving,
        EffectiveWork = 3,
        IN_AREA = 4,
        LastValue = 5,
        // The report parameters' names (RSCP_KPO, ROK_SP): 0 is the "all aggregations" entry of
        // ComboAggregationValues, 2 the vehicle's work (engine hours, the seeded "Vehicle work"),
        // the day's fuel is taken over the moving, and area stays are the area aggregation.
        agAll = 0,
        agDay = Moving,
        EngineHours = 2,
        StayArea = IN_AREA,
        // The names of AggregateValues, the same rows under the server's and the vehicle API's names.
        MovingVehicle = Moving,
        WorkVehicle = EngineHours,
        PerfectVehicle = EffectiveWork,
        aggInArea = IN_AREA,
        // ROK_SP counts the stretches of a stay in an area between these events as stops, so they are the moving.
        Stay = Moving
    }
}
