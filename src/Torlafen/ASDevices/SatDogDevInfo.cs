/*
 * Holds per-connection state for the metric device: its frame manager, frame numbers awaiting
 * confirmation, the newest packet time seen and the count of consecutive small reads.
 * SendConfirmationList encodes all pending numbers into one buffer and writes it to the client.
 * CompareFrames orders frames by RTC time for the flush in DeviceSatDog.
 */
using System;
using System.Collections.Generic;
using Torlafen.SharedObj.SatDog;
using Torlafen.SrvTools;

namespace Torlafen.ASDevices
{
    public class SatDogDevInfo : TcpDevInfo
    {
        //Выполняется декодирование кадров. 
        public SatDogFrameMgr SatDogMgr;
        //Словарь идентификаторов кадров для подтверждения их приёма.
        public readonly Dictionary<uint, uint> ConfirmFramesId;
        /// <summary>
        /// Starts at MinValue, so the first accepted packet always goes into the status packet.
        /// </summary>
        public DateTime FrameMaxTime;
        public int StartDetectedCount;

        public SatDogDevInfo()
        {
            DevType = DataTypes.DeviceType.SatDog;
            SatDogMgr = new SatDogFrameMgr();
            ConfirmFramesId = new Dictionary<uint, uint>();
            FrameMaxTime = DateTime.MinValue;
            StartDetectedCount = 0;
        }

        /// <summary>
        /// GetConfirmFrame writes at index and returns the byte count, so all pending numbers go
        /// out in one 512-byte buffer and one write. The set is cleared before the write, so
        /// numbers are not resent after a failed write.
        /// </summary>
        public void SendConfirmationList()
        {
            if (ConfirmFramesId.Values.Count <= 0)
                return;

            byte[] buff = new byte[512];
            int index = 0;
            //Запись идентификаторов кадров телеметрии, требующих подтверждения
            foreach (uint frameId in ConfirmFramesId.Values)
            {
                index += SatDogMgr.GetConfirmFrame(frameId, buff, index);
            }
            ConfirmFramesId.Clear();

            if (TCPClient != null)
                TCPClient.GetStream().Write(buff, 0, index);
        }

        /// <summary>
        /// Frames that are null or have no record sort before frames that have one, and two such
        /// frames compare equal.
        /// </summary>
        public static int CompareFrames(SatDogFrame x, SatDogFrame y)
        {
            if (x == null || x.Record == null)
            {
                if (y != null && y.Record != null)
                    return -1;
                return 0;
            }

            if (y == null || y.Record == null)
            {
                if (x != null && x.Record != null)
                    return 1;
                return 0;
            }

            if (x.Record.RTCDate > y.Record.RTCDate)
                return 1;
            if (x.Record.RTCDate < y.Record.RTCDate)
                return -1;
            return 0;
        }

        /// <summary>
        /// Takes over the source's frame manager but clears pending confirmations and the
        /// small-read counter; FrameMaxTime is left unchanged.
        /// </summary>
        public override  void Copy(DevInfo fromObj)
        {
            base.Copy(fromObj);

            ConfirmFramesId.Clear();
            SatDogMgr = ((SatDogDevInfo)fromObj).SatDogMgr;
            StartDetectedCount = 0;
        }
    }
}
