/*
 * Holds the settings for one fuel-change analysis, with both change filters defaulting to all
 * changes; Threshold parses the XML in Parameters on its first read and caches the result.
 */
namespace Torlafen.Kernel
{
    using Torlafen.FuelAgregationDefs;

    public class FuelAnalizeParams
    {
        public int IdFuelAggregation = 0;
        public FuelChangeGrade ChangeGrade;
        public FuelChangeType ChangeType;
        public int IdMeasureObj = 0;
        public int IdFuelParameter = 0;
        public string MOName;
        public string Parameters;
        private FuelAlgXMLConfig mCfg = null;
        public bool ThresholdFilter = false;

        public FuelAnalizeParams()
        {
            ChangeType = FuelChangeType.AllChanges;
            ChangeGrade = FuelChangeGrade.AllChanges;
        }

        /// <summary>
        /// The parsed config is kept in mCfg, so changes made to Parameters after the first read do
        /// not change the returned value.
        /// </summary>
        public float Threshold
        {
            get
            {
                if (mCfg != null)
                {
                    return mCfg.MainParameters.ChangeThreshold;
                }
                mCfg = new FuelAlgXMLConfig("FuelTorlafen");
                mCfg.LoadXML(Parameters);
                return mCfg.MainParameters.ChangeThreshold;
            }
        }
    }
}
