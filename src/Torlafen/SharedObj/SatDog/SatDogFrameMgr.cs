using System;
using System.Collections.Generic;

namespace Torlafen.SharedObj.SatDog
{
    /// <summary>
    /// Cuts the bytes of one SatDog connection into frames; bytes of an unfinished frame wait for
    /// the next call. The serial number comes from the Login frame and is given to the frames
    /// after it. Writes the confirmations of the metric frames.
    /// </summary>
    public class SatDogFrameMgr
    {
        readonly List<byte> mBuffer = new List<byte>();

        public ulong SerialNumber;

        /// <summary>Frames with a number (the metric frames) go to frames; false when the bytes are not SatDog frames.</summary>
        public bool ParseData(byte[] buff, int len, out List<SatDogFrame> frames)
        {
            frames = new List<SatDogFrame>();
            for (int i = 0; i < len; i++)
                mBuffer.Add(buff[i]);

            byte[] data;
            int rc;
            while ((rc = BinFrame.Cut(mBuffer, SatDogFrame.Marker, out data)) > 0)
            {
                SatDogFrame fr = new SatDogFrame();
                fr.SetData(data);
                fr.SerialNr = SerialNumber;
                if (!fr.Parse())
                    return false;
                if (fr.FrType == SatDogFrame.FrameType.Login)
                    SerialNumber = fr.SerialNr;
                else
                    frames.Add(fr);
            }
            return rc >= 0;
        }

        /// <summary>Writes the confirmation of frame frameId at buff[index]; returns its length.</summary>
        public int GetConfirmFrame(uint frameId, byte[] buff, int index)
        {
            byte[] f = BinFrame.Make(SatDogFrame.Marker, (byte)SatDogFrame.FrameType.Confirm, BinFrame.BE(frameId, 4));
            Array.Copy(f, 0, buff, index, f.Length);
            return f.Length;
        }
    }
}
