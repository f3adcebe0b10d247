using System;
using System.Collections.Generic;

namespace Torlafen.SharedObj.GosafeTK
{
    /// <summary>
    /// Cuts the bytes of one Gosafe TK connection into frames; bytes of an unfinished frame wait
    /// for the next call. The serial number comes from the Initialization frame and is given to the
    /// frames after it. Makes the server's answers (accept header, accept data).
    /// </summary>
    public class GosafeTKFrameMgr
    {
        readonly List<byte> mBuffer = new List<byte>();

        public ulong SerialNumber;

        /// <summary>0 when the bytes were read (frames holds the whole frames among them); 1 when they are not Gosafe TK frames.</summary>
        public int ParseData(byte[] buff, int len, out List<GosafeTKFrame> frames)
        {
            frames = new List<GosafeTKFrame>();
            for (int i = 0; i < len; i++)
                mBuffer.Add(buff[i]);

            byte[] data;
            int rc;
            while ((rc = BinFrame.Cut(mBuffer, GosafeTKFrame.Marker, out data)) > 0)
            {
                GosafeTKFrame fr = new GosafeTKFrame();
                fr.SetData(data);
                fr.SerialNr = SerialNumber;
                if (!fr.Parse())
                    return 1;
                if (fr.FrType == GosafeTKFrame.FrameType.Initialization)
                    SerialNumber = fr.SerialNr;
                frames.Add(fr);
            }
            return rc < 0 ? 1 : 0;
        }

        /// <summary>Answer to the Initialization frame.</summary>
        public byte[] MFAcceptHeader()
        {
            return BinFrame.Make(GosafeTKFrame.Marker, (byte)GosafeTKFrame.FrameType.AcceptHeader, new byte[0]);
        }

        /// <summary>Confirms the measures up to the given frame number.</summary>
        public byte[] MFAcceptData(uint frameNr)
        {
            return BinFrame.Make(GosafeTKFrame.Marker, (byte)GosafeTKFrame.FrameType.AcceptData, BinFrame.BE(frameNr, 4));
        }
    }
}
