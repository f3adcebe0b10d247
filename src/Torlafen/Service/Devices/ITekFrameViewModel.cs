/*
 * Parses a raw byte dump from the older iTek device into ITekFrame objects and serves them to the
 * frame viewer as parameter rows, chart series, byte colors and tire keys. SetData fills the
 * private frame list, and every other reader walks that list, so data must be loaded first. Row
 * parameters come from each frame's DiagPData map, keyed by parameter key with a zero bitmask.
 * That matches the zero bitmask of the columns built from Diagnostic.GetParamsInfo(0).
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Torlafen.DataTypes;
using Torlafen.SharedObj.ITek;
using FentaTo.Log;
using Diagnostic = Torlafen.SharedObj.ITek.ITekRecord.Diagnostic;
using ParamInfo = Torlafen.SharedObj.ITek.ITekRecord.Diagnostic.ParamInfo;

namespace Torlafen.Service.Devices
{
    public class ITekFrameViewModel : IFrameViewModel
    {
        /// <summary>
        /// Wraps one diagnostic parameter description. ParamId appends "s" when InStructOffset is
        /// above zero, otherwise "b" when BitMask is above zero; for example, ParamID 12 with
        /// offset 2 shows as "12s".
        /// </summary>
        private class ITekFrameParameter : IFrameParameter
        {
            private readonly ParamInfo Info;

            public ITekFrameParameter(ParamInfo info)
            {
                Info = info;
            }

            public int ParamKey => (int)Info.Key;
            /// <summary>
            /// The bitmask is always zero, so a selected column's full key is (Key, 0), the same
            /// key GetFrames builds.
            /// </summary>
            public ulong Bitmask => 0;
            public string ParamId => Info.ParamID.ToString() + (Info.InStructOffset > 0 ? "s" : (Info.BitMask > 0 ? "b" : ""));
            public string Description => Info.Description;
            public string Name => Info.ShortInfo;
            /// <summary>
            /// Only parameters with a positive size can be charted.
            /// </summary>
            public bool IsDrawableOnChart => Info.Size > 0;

            public override string ToString()
            {
                return Info.ToString();
            }
        }

        private readonly List<ITekFrame> Frames = new List<ITekFrame>();

        public string Name { get; } = "ITek";
        public DeviceType DeviceType => DeviceType.ITek;

        /// <summary>
        /// Both direction sets come from ITekFrame; a type in neither set is matched only by
        /// AllFrames or by the custom list.
        /// </summary>
        private readonly HashSet<ITekFrame.FrameType> ReceivingFrameTypes = new HashSet<ITekFrame.FrameType>(ITekFrame.GetReceivingFrameTypes());
        private readonly HashSet<ITekFrame.FrameType> SendingFrameTypes = new HashSet<ITekFrame.FrameType>(ITekFrame.GetSendingFrameTypes());

        public IEnumerable<IFrameParameter> GetFrameParams(int deviceSubtype = 0)
        {
            var result = new List<IFrameParameter>();
            foreach (var kvp in Diagnostic.GetParamsInfo(0))
            {
                result.Add(new ITekFrameParameter(kvp.Value));
            }
            return result;
        }

        public IEnumerable<DeviceSubtype> GetDeviceSubtypes()
        {
            return Enumerable.Empty<DeviceSubtype>();
        }

        /// <summary>
        /// Recomputed from the loaded frames on each call, skipping frames whose DiagPData is null;
        /// each call returns a new set.
        /// </summary>
        public HashSet<int> GetKeysOfExistingParametersInFrames()
        {
            var known = new HashSet<int>();
            foreach (var frame in Frames)
            {
                if (frame.DiagPData != null)
                {
                    foreach (var paramDataPair in frame.DiagPData.Values)
                    {
                        known.Add((int)paramDataPair.Key);
                    }
                }
            }
            return known;
        }

        public IEnumerable<FrameTypeInfo> GetFrameTypes()
        {
            var frameTypes = new List<FrameTypeInfo>();

            foreach (ITekFrame.FrameType value in Enum.GetValues(typeof(ITekFrame.FrameType)))
            {
                // NONE is left out of the offered filter types.
                if (value == ITekFrame.FrameType.NONE)
                {
                    continue;
                }
                frameTypes.Add(new FrameTypeInfo { Id = (int)value, Name = value.ToString() });
            }

            return frameTypes;
        }

        public void SetData(byte[] devData)
        {
            using (var stream = new MemoryStream(devData))
            {
                stream.Seek(0, SeekOrigin.Begin);
                Frames.Clear();
                // A fresh ITekFrame is made on each pass, and reading stops when FromStream
                // returns false. Frames failing CheckFrame are still listed, only without parsing.
                for (var frame = new ITekFrame(); frame.FromStream(stream); frame = new ITekFrame())
                {
                    if (frame.CheckFrame())
                    {
                        frame.Parse(true);
                    }
                    Frames.Add(frame);
                }
            }
        }

        public void ClearData()
        {
            Frames.Clear();
        }

        public IEnumerable<FrameViewItem> GetFrames(FrameFilter filter)
        {
            var result = new List<FrameViewItem>();
            foreach (var frame in Frames)
            {
                if (Fulfill(frame, filter))
                {
                    var item = new FrameViewItem();
                    // Direction here comes from the frame itself, not from the type sets that
                    // Fulfill uses.
                    item.FromDevice = frame.IsFrameFromDevice();
                    item.FrameData = frame;
                    foreach (var kvp in frame.DiagPData)
                    {
                        // Value holds the display text, while CompareValue holds the raw value
                        // used for comparison.
                        var viewValue = new FrameParameterViewItem { Value = kvp.Value.ToString(), CompareValue = kvp.Value.Value };
                        item.Parameters.Add(new ParameterFullKey((int)kvp.Key, 0), viewValue);
                    }
                    result.Add(item);
                }
            }
            return result;
        }

        private bool Fulfill(ITekFrame frame, FrameFilter filter)
        {
            if (filter.AllFrames)
            {
                return true;
            }
            if (filter.ReceivedFromDevice && ReceivingFrameTypes.Contains(frame.FrType))
            {
                return true;
            }
            if (filter.SentToDevice && SendingFrameTypes.Contains(frame.FrType))
            {
                return true;
            }
            return filter.CustomFrames.Contains((int)frame.FrType);
        }

        /// <summary>
        /// Builds a series from DIAG frames only, with strictly increasing record times. A frame at
        /// or before the last time is skipped, and the time advances even when the parameter is
        /// missing; for example, times 5, 5, 7 give at most points at 5 and 7.
        /// </summary>
        public IEnumerable<FrameParameterChartValue> GetChartData(ParameterFullKey paramFullKey)
        {
            var res = new List<FrameParameterChartValue>();
            DateTime lastInsertedTime = DateTime.MinValue;
            foreach (var frame in Frames)
            {
                if (frame.FrType != ITekFrame.FrameType.DIAG)
                {
                    continue;
                }
                if (lastInsertedTime >= frame.RecordTime)
                {
                    continue;
                }

                if (frame.DiagPData.TryGetValue((uint)paramFullKey.Key, out var value))
                {
                    var chartValue = new FrameParameterChartValue
                    {
                        Time = frame.RecordTime.ToLocalTime(),
                        Value = value.Value
                    };
                    res.Add(chartValue);
                }

                lastInsertedTime = frame.RecordTime;
            }
            return res;
        }

        public byte[] GetFrameBytes(FrameViewItem frame)
        {
            return ((ITekFrame)frame.FrameData).Buffer;
        }

        public Dictionary<int, Color> GetFrameBytesColors(FrameViewItem fr)
        {
            Dictionary<int, Color> parsedBytes = new Dictionary<int, Color>();
            // set additional colors at the beginning and end of the frame
            for (int i = 0; i < 4; i++)
            {
                parsedBytes.Add(i, Color.Blue);
            }

            foreach (var paramData in ((ITekFrame)fr.FrameData).DiagPData.Values)
            {
                // Only indexes above 14 turn green, and indexes already present keep their first
                // color.
                if (paramData.InBuffIndex > 14 && !parsedBytes.ContainsKey((int)paramData.InBuffIndex))
                {
                    parsedBytes.Add((int)paramData.InBuffIndex, Color.Green);
                }
            }

            // The last index is set to blue even when it is already green, which happens when a
            // parameter's InBuffIndex is the final byte.
            parsedBytes[((ITekFrame)fr.FrameData).Buffer.Length - 1] = Color.Blue;

            return parsedBytes;
        }

        public string GetFrameExtraInfo(FrameViewItem frame)
        {
            return string.Empty;
        }

        /// <summary>
        /// Returns the tire dictionary's keys as a new list, or null when the frame has no record
        /// or no tires.
        /// </summary>
        public List<byte> GetContipressureKeys(FrameViewItem frame)
        {
            var record = ((ITekFrame)frame.FrameData).Record;
            if (record == null || record.Tires == null)
            {
                return null;
            }
            return new List<byte>(record.Tires.Keys);
        }

        public DateTime NormalizeFrameTime(DateTime value)
        {
            // Frame times for this device are normalized to local time.
            return value.ToLocalTime();
        }

        public void Initialize()
        {
            Diagnostic.Initialize();
        }
    }
}
