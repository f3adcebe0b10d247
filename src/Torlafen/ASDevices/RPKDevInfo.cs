/*
 * Device information type for RPK devices, which adds nothing to DevInfo.
 */
using Torlafen.SharedObj;
using Torlafen.SharedObj.RPK;

namespace Torlafen.ASDevices
{
    public class RPKDevInfo : DevInfo
    {
        #region Constructor

        public RPKDevInfo()
            : base()
        {
        }

        #endregion
    }
}
