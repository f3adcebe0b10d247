using System.Collections.Generic;

namespace Torlafen.Utils.DeviceSharedObj
{
    /// <summary>
    /// Description of one parameter (input) a device sends: its id in the device's records, names
    /// for the sensor wizard, and the single bits it carries (GetBinaryParamList).
    /// </summary>
    public interface IParameterInfo
    {
        int ID { get; }
        string Name { get; }
        string Unit { get; }
        string Description { get; }
        /// <summary>Which device models send it ("" = all).</summary>
        string DevSupport { get; }

        IEnumerable<IBinParameterInfo> GetBinaryParamList();
    }
}
