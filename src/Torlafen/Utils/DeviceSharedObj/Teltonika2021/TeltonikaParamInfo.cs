using System.Collections.Generic;

namespace Torlafen.Utils.DeviceSharedObj.Teltonika2021
{
    /// <summary>
    /// Description of one Teltonika I/O parameter (IParameterInfo): its AVL id, size in bytes,
    /// sign, range and scale (value * Multiplier, in Unit), and the bits that are sensors of their own.
    /// </summary>
    public class TeltonikaParamInfo : IParameterInfo
    {
        readonly List<IBinParameterInfo> mBinary = new List<IBinParameterInfo>();

        public int ID { get; private set; }
        public string Name { get; private set; }
        public int Size { get; private set; }
        public ESignType Sign { get; private set; }
        public long Min { get; private set; }
        public long Max { get; private set; }
        public double Multiplier { get; private set; }
        public string Unit { get; private set; }
        public string Description { get; private set; }
        public string DevSupport { get; private set; }

        public TeltonikaParamInfo(int id, string name, int size, ESignType sign, long min, long max, double multiplier,
            string unit, string description, string devSupport, params BinParameterInfo[] bits)
        {
            ID = id;
            Name = name;
            Size = size;
            Sign = sign;
            Min = min;
            Max = max;
            Multiplier = multiplier;
            Unit = unit;
            Description = description;
            DevSupport = devSupport;
            mBinary.AddRange(bits);
        }

        public IEnumerable<IBinParameterInfo> GetBinaryParamList()
        {
            return mBinary;
        }
    }
}
