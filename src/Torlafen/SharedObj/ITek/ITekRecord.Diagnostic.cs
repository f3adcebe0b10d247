using System.Collections.Generic;

namespace Torlafen.SharedObj.ITek
{
    public partial class ITekRecord
    {
        /// <summary>
        /// The diagnostic parameters of the iTek recorder (DIAG frames), as the device frames
        /// window lists and charts them. A DIAG frame carries entries of parameter id (2), length
        /// (1) and data; one entry can hold several values: a field of Size bytes at InStructOffset
        /// in the data, or the bits of BitMask in that field.
        /// </summary>
        public class Diagnostic
        {
            /// <summary>Description of one diagnostic value.</summary>
            public class ParamInfo
            {
                public ushort ParamID;
                public int InStructOffset;
                /// <summary>Bytes of the field; 0 for a text that has no number to chart.</summary>
                public int Size;
                public uint BitMask;
                public string ShortInfo;
                public string Description;

                /// <summary>ParamID in the upper 16 bits, the offset in the next 8, the mask's lowest bit + 1 in the lowest 8.</summary>
                public uint Key
                {
                    get { return (uint)ParamID << 16 | (uint)InStructOffset << 8 | (BitMask == 0 ? 0u : (uint)LowBit(BitMask) + 1); }
                }

                public ParamInfo(ushort paramId, int inStructOffset, int size, uint bitMask, string shortInfo, string description)
                {
                    ParamID = paramId;
                    InStructOffset = inStructOffset;
                    Size = size;
                    BitMask = bitMask;
                    ShortInfo = shortInfo;
                    Description = description;
                }

                public override string ToString()
                {
                    return string.Format("{0} - {1} - {2}", ParamID, ShortInfo, Description);
                }
            }

            /// <summary>A value read out of a DIAG frame, with the index of its first byte in the frame.</summary>
            public class ParamData
            {
                public uint Key;
                public long Value;
                public int InBuffIndex;

                public override string ToString()
                {
                    return Value.ToString();
                }
            }

            static Dictionary<uint, ParamInfo> mParams;

            /// <summary>Sets up the table of the diagnostic parameters.</summary>
            public static void Initialize()
            {
                if (mParams != null)
                    return;
                var list = new[]
                {
                    new ParamInfo(1, 0, 2, 0, "Zasilanie", "Napięcie zasilania [mV]"),
                    new ParamInfo(2, 0, 2, 0, "Akumulator", "Napięcie akumulatora wewnętrznego [mV]"),
                    new ParamInfo(3, 0, 1, 0, "GSM", "Poziom sygnału GSM"),
                    new ParamInfo(4, 0, 1, 0, "Temp. CPU", "Temperatura procesora [C]"),
                    new ParamInfo(5, 0, 2, 0, "Sonda - poziom", "Poziom paliwa z sondy"),
                    new ParamInfo(5, 2, 1, 0, "Sonda - temp.", "Temperatura sondy paliwa [C]"),
                    new ParamInfo(5, 3, 1, 0x01, "Sonda - ruch", "Ruch wykryty przez sondę paliwa"),
                    new ParamInfo(6, 0, 0, 0, "Firmware", "Wersja oprogramowania (tekst)"),
                };
                var d = new Dictionary<uint, ParamInfo>();
                foreach (var p in list)
                    d[p.Key] = p;
                mParams = d;
            }

            /// <summary>The diagnostic parameters by key (one table for every version so far).</summary>
            public static Dictionary<uint, ParamInfo> GetParamsInfo(int version)
            {
                Initialize();
                return mParams;
            }

            /// <summary>Reads the entries from offset o to end into values by key.</summary>
            internal static void Read(byte[] d, int o, int end, Dictionary<uint, ParamData> values)
            {
                Initialize();
                while (o + 3 <= end)
                {
                    ushort id = (ushort)BinFrame.U16(d, o);
                    int len = d[o + 2];
                    int data = o + 3;
                    if (data + len > end)
                        break;
                    foreach (ParamInfo pi in mParams.Values)
                    {
                        if (pi.ParamID != id || pi.Size == 0 || pi.InStructOffset + pi.Size > len)
                            continue;
                        ulong v = 0;
                        for (int i = 0; i < pi.Size; i++)
                            v = v << 8 | d[data + pi.InStructOffset + i];
                        if (pi.BitMask != 0)
                            v = (v & pi.BitMask) >> LowBit(pi.BitMask);
                        values[pi.Key] = new ParamData { Key = pi.Key, Value = (long)v, InBuffIndex = data + pi.InStructOffset };
                    }
                    o = data + len;
                }
            }

            static int LowBit(uint mask)
            {
                int n = 0;
                while ((mask & 1) == 0 && n < 32)
                {
                    mask >>= 1;
                    n++;
                }
                return n;
            }
        }
    }
}
