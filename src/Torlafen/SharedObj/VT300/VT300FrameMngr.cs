using System;
using System.Collections.Generic;
using System.Net;

namespace Torlafen.SharedObj.VT300
{
    /// <summary>
    /// Cuts the bytes of one VT300 connection into frames (VT300Frame); bytes of an unfinished frame
    /// wait for the next call. The serial number is the one the frames carry.
    /// </summary>
    public class VT300FrameMngr
    {
        const int MaxFrame = 1024;
        readonly List<byte> mBuffer = new List<byte>();

        /// <summary>Address the connection comes from.</summary>
        public IPEndPoint EndPoint;

        public ulong SerialNumber;

        public VT300FrameMngr(IPEndPoint endPoint)
        {
            EndPoint = endPoint;
        }

        /// <summary>
        /// Whole frames go to frames; false when the bytes are not VT300 frames (the frames read
        /// before the bad bytes stay in the list).
        /// </summary>
        public bool ParseData(List<VT300Frame> frames, byte[] buff, int len)
        {
            for (int i = 0; i < len; i++)
                mBuffer.Add(buff[i]);

            while (mBuffer.Count >= 4)
            {
                int frameLen = (mBuffer[2] << 8) | mBuffer[3];
                if (mBuffer[0] != '$' || mBuffer[1] != '$' || frameLen <= VT300Frame.HeaderLength || frameLen > MaxFrame)
                {
                    mBuffer.Clear();
                    return false;
                }
                if (mBuffer.Count < frameLen)
                    break;
                VT300Frame fr = new VT300Frame();
                fr.SetData(mBuffer.GetRange(0, frameLen).ToArray());
                mBuffer.RemoveRange(0, frameLen);
                if (!fr.CheckFrame())
                {
                    mBuffer.Clear();
                    return false;
                }
                fr.Parse();
                SerialNumber = fr.SerialNr;
                frames.Add(fr);
            }
            return true;
        }
    }
}
