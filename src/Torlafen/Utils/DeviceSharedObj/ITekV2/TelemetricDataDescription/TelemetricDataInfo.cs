using System.Collections.Generic;

namespace Torlafen.Utils.DeviceSharedObj.ITekV2.TelemetricDataDescription
{
    /// <summary>
    /// The telemetric values the iTek V2 recorders send, by id. Value 192 packs three values: the
    /// internal supply (bits 0-63), the GSM cell id (bits 64-79) and the frequency input (bits
    /// 80-95), as the sensor wizard's predefined sensors read it.
    /// </summary>
    public class TelemetricDataInfo
    {
        static TelemetricDataInfo mInstance;

        readonly List<ITelemetricValueInfo> mValues = new List<ITelemetricValueInfo>
        {
            new TelemetricValueInfo(1, 0, 0, "Inputs", ETelemetricValueType.Binary, 0, 1, 0, "", "Digital inputs, one bit an input", ""),
            new TelemetricValueInfo(2, 0, 0, "External power", ETelemetricValueType.Unsigned, 0, 0.001, 0, "V", "Supply voltage", ""),
            new TelemetricValueInfo(3, 0, 0, "Analog 1", ETelemetricValueType.Unsigned, 0, 1, 0, "", "Analog input 1", ""),
            new TelemetricValueInfo(4, 0, 0, "Analog 2", ETelemetricValueType.Unsigned, 0, 1, 0, "", "Analog input 2", ""),
            new TelemetricValueInfo(192, 0, 64, "Internal power", ETelemetricValueType.Unsigned, 0, 0.001, 0, "V", "Internal battery voltage", ""),
            new TelemetricValueInfo(192, 64, 16, "Cell id", ETelemetricValueType.Unsigned, 0, 1, 0, "", "GSM cell id", ""),
            new TelemetricValueInfo(192, 80, 16, "Frequency", ETelemetricValueType.Unsigned, 0, 1, 0, "Hz", "Frequency input", ""),
        };

        public static TelemetricDataInfo GetInstance()
        {
            if (mInstance == null)
                mInstance = new TelemetricDataInfo();
            return mInstance;
        }

        public IEnumerable<ITelemetricValueInfo> GetValueDescriptionList()
        {
            return mValues;
        }
    }
}
