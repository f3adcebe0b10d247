namespace Torlafen.FuelAgregationDefs
{
    /// <summary>
    /// Which filter of the fuel aggregation set a level line aside (FuelLine.filter, TINYINT).
    /// A line that passed every filter keeps flFilter1, the Normal line.
    /// </summary>
    public enum FuelLineFilter
    {
        flFilter1 = 1,
        Normal = flFilter1,
        flFilter2 = 2,
        flFilter3 = 3,
        flFilter3v = 4,
        flFilter4 = 5,
        flFilter5 = 6,
    }
}
