using System;
using System.Collections.Generic;

namespace Torlafen.SharedObj.EyeTekOnline
{
    /// <summary>
    /// Cuts the bytes of one EyeTek online connection into frames. The Initialization frame comes
    /// uncoded and announces the coding key; every byte after it, both ways, is coded with that key
    /// (XOR; key 0 leaves the bytes as they are). Bytes of an unfinished frame wait for the next call.
    /// </summary>
    public class EyeOnFrameMngr
    {
        readonly List<byte> mBuffer = new List<byte>();
        byte mKey;

        public ulong SerialNumber;

        /// <summary>Whole frames go to frameList; false when the bytes are not EyeTek online frames.</summary>
        public bool ParseData(List<EyeTekOnlineFrame> frameList, byte[] buff, int len)
        {
            byte[] decoded = new byte[len];
            Array.Copy(buff, decoded, len);
            CodeBuff(decoded, len);
            mBuffer.AddRange(decoded);

            byte[] data;
            int rc;
            while ((rc = BinFrame.Cut(mBuffer, EyeTekOnlineFrame.Marker, out data)) > 0)
            {
                EyeTekOnlineFrame fr = new EyeTekOnlineFrame();
                fr.SetData(data);
                fr.SerialNr = SerialNumber;
                if (!fr.Parse())
                    return false;
                if (fr.FrameType == FrameDataType.Initialization)
                {
                    SerialNumber = fr.SerialNr;
                    // The bytes after the Initialization frame were taken uncoded: decode them now.
                    for (int i = 0; i < mBuffer.Count; i++)
                        mBuffer[i] = (byte)(mBuffer[i] ^ mKey ^ fr.Key);
                    mKey = fr.Key;
                }
                frameList.Add(fr);
            }
            return rc >= 0;
        }

        /// <summary>Codes (and decodes) len bytes in place with the connection's key.</summary>
        public void CodeBuff(byte[] buff, int len)
        {
            for (int i = 0; i < len; i++)
                buff[i] ^= mKey;
        }

        /// <summary>The confirmation of count stored measures (uncoded).</summary>
        public void GetConfirmMeas(out byte[] buff, ushort count)
        {
            buff = BinFrame.Make(EyeTekOnlineFrame.Marker, (byte)FrameDataType.ConfirmMeas, BinFrame.BE(count, 2));
        }
    }
}
