/*
 * Holds a parameter's id, type, name, JM and AggregValue as settable properties, and derives from
 * the type whether it counts as binary.
 */
using Torlafen.DataTypes;

namespace Torlafen.ASAlerts
{
    class Parameter
    {
        private int mIdParameter = 0;
        private ParamTypes mParamType = ParamTypes.None;
        /// <summary>
        /// Name and JM start as empty strings rather than null.
        /// </summary>
        private string mName = "";
        private string mJM = "";
        private int mAggregValue = 0;

        public Parameter()
        {
        }

        public int IdParameter
        {
            get { return this.mIdParameter; }
            set { this.mIdParameter = value; }
        }

        public ParamTypes ParamType
        {
            get { return this.mParamType; }
            set { this.mParamType = value; }
        }

        public string Name
        {
            get { return this.mName; }
            set { this.mName = value; }
        }

        public string JM
        {
            get { return this.mJM; }
            set { this.mJM = value; }
        }

        public int AggregValue
        {
            get { return this.mAggregValue; }
            set { this.mAggregValue = value; }
        }

        /// <summary>
        /// This is true only for BigBinH, BigBin, SmallBin and Chart; None and every other type
        /// give false. It is computed on each read, so it follows any later change to ParamType.
        /// </summary>
        public bool IsBinary
        {
            get { return (mParamType == ParamTypes.BigBinH || mParamType == ParamTypes.BigBin || mParamType == ParamTypes.SmallBin || mParamType == ParamTypes.Chart); }
        }
    }
}
