using Torlafen.Log;

namespace Torlafen.SrvTools
{
    /// <summary>
    /// Data with change flag
    /// </summary>
    public class ConfigValue<VType>
    {
        private VType mData;
        private bool mChange;
        public ConfigValue(VType initData)
        {
            mData = initData;
            mChange = false;
        }
        /// <summary>
        /// Data (sets the change flag)
        /// </summary>
        public VType Value
        {
            get { return mData; }
            set
            {
                // The flag compares ToString results, so values with the same text count as
                // unchanged; a null value or initial data throws here.
                mChange = value.ToString() != mData.ToString();
                // The flag only reflects the latest assignment: setting the same value again
                // clears it.
                mData = value;
            }
        }
        /// <summary>
        /// Change flag
        /// </summary>
        public bool WasChange
        {
            get { return mChange; }
        }       
    }    
}
