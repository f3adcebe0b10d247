namespace Torlafen.FuelAgregationDefs
{
    /// <summary>
    /// Line filter settings of the fuel change examination: the margin of the level range a line
    /// may reach past (fraction of the change), the shared part above which a line counts as a
    /// repeat, and how far apart in the sequence two lines may lie.
    /// </summary>
    public class AdvancedParams
    {
        public float BorderTestRange = 0.1f;
        public float CommonValue = 0.5f;
        public int BreakCount = 3;

        /// <summary>Accuracy preset the settings were made for.</summary>
        public AggAccuracy SummaryAccuracy = AggAccuracy.NormalAccuracy;

        public AdvancedParams() { }

        /// <summary>The settings of an accuracy preset: the default values, marked with it.</summary>
        public AdvancedParams(AggAccuracy accuracy) { SummaryAccuracy = accuracy; }
    }
}
