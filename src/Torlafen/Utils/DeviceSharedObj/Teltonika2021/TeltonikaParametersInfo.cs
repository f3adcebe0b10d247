using System.Collections.Generic;
using System.Linq;

namespace Torlafen.Utils.DeviceSharedObj.Teltonika2021
{
    /// <summary>
    /// The I/O parameters the Teltonika 2021 trackers (FMB003, FMC650, FMM130; subtypes of
    /// ETeltonikaSubtype) send in their records, by parameter id. Ignition is parameter 21, as the
    /// sensor wizard's predefined sensors name it.
    /// </summary>
    public class TeltonikaParametersInfo
    {
        static TeltonikaParametersInfo mInstance;

        readonly List<TeltonikaParamInfo> mParams = new List<TeltonikaParamInfo>
        {
            new TeltonikaParamInfo(1, "DIN1", 1, ESignType.UNSIGNED, 0, 1, 1, "", "Digital input 1", "", new BinParameterInfo(10001, 1, "DIN1", "Digital input 1 on", "")),
            new TeltonikaParamInfo(2, "DIN2", 1, ESignType.UNSIGNED, 0, 1, 1, "", "Digital input 2", "", new BinParameterInfo(10002, 1, "DIN2", "Digital input 2 on", "")),
            new TeltonikaParamInfo(3, "DIN3", 1, ESignType.UNSIGNED, 0, 1, 1, "", "Digital input 3", "", new BinParameterInfo(10003, 1, "DIN3", "Digital input 3 on", "")),
            new TeltonikaParamInfo(9, "AIN1", 2, ESignType.UNSIGNED, 0, 65535, 1, "mV", "Analog input 1", ""),
            new TeltonikaParamInfo(16, "Total Odometer", 4, ESignType.UNSIGNED, 0, 4294967295, 1, "m", "Distance counted by the tracker", ""),
            new TeltonikaParamInfo(21, "Ignition", 1, ESignType.UNSIGNED, 0, 1, 1, "", "Ignition state", "", new BinParameterInfo(10021, 1, "Ignition", "Ignition on", "")),
            new TeltonikaParamInfo(66, "External Voltage", 2, ESignType.UNSIGNED, 0, 65535, 1, "mV", "Supply voltage", ""),
            new TeltonikaParamInfo(67, "Battery Voltage", 2, ESignType.UNSIGNED, 0, 65535, 1, "mV", "Internal battery voltage", ""),
            new TeltonikaParamInfo(179, "DOUT1", 1, ESignType.UNSIGNED, 0, 1, 1, "", "Digital output 1", "", new BinParameterInfo(10179, 1, "DOUT1", "Digital output 1 on", "")),
        };

        public static TeltonikaParametersInfo GetInstance()
        {
            if (mInstance == null)
                mInstance = new TeltonikaParametersInfo();
            return mInstance;
        }

        /// <summary>The parameters a tracker of the subtype sends (those whose DevSupport is empty or names the subtype).</summary>
        public List<TeltonikaParamInfo> GetParamInfoList(int subtype)
        {
            string st = subtype.ToString();
            return mParams.Where(p => p.DevSupport == "" || p.DevSupport.Split(',').Contains(st)).ToList();
        }
    }
}
