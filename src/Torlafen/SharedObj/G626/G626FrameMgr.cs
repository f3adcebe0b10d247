using System;
using System.Collections.Generic;

namespace Torlafen.SharedObj.G626
{
    /// <summary>
    /// Cuts the bytes of one G626 connection into frames; bytes of an unfinished frame wait for
    /// the next call. The serial number comes from the Login frame and is given to the frames
    /// after it.
    /// </summary>
    public class G626FrameMgr
    {
        public enum RCStatus
        {
            FrameOK = 0,
            BadFrame = 1,
        }

        readonly List<byte> mBuffer = new List<byte>();

        public ulong SerialNumber;

        /// <summary>
        /// Every frame read goes to frames (the Login frame too, after it set SerialNumber);
        /// BadFrame when the bytes are not G626 frames.
        /// </summary>
        public RCStatus ParseData(byte[] buff, int len, out List<G626Frame> frames)
        {
            frames = new List<G626Frame>();
            for (int i = 0; i < len; i++)
                mBuffer.Add(buff[i]);

            byte[] data;
            int rc;
            while ((rc = BinFrame.Cut(mBuffer, G626Frame.Marker, out data)) > 0)
            {
                G626Frame fr = new G626Frame();
                fr.SetData(data);
                fr.SerialNr = SerialNumber;
                if (!fr.Parse())
                    return RCStatus.BadFrame;
                if (fr.FrType == G626Frame.FrameType.Login)
                    SerialNumber = fr.SerialNr;
                frames.Add(fr);
            }
            return rc < 0 ? RCStatus.BadFrame : RCStatus.FrameOK;
        }
    }
}
