namespace Torlafen.FuelAgregationDefs
{
    /// <summary>
    /// Accuracy preset of the fuel change examination settings (grade and line filter
    /// parameters). Normal is the default set.
    /// </summary>
    public enum AggAccuracy
    {
        LowAccuracy = 0,
        NormalAccuracy = 1,
        Default = NormalAccuracy,
        DEFAULT = NormalAccuracy,
        High = 2,
    }
}
