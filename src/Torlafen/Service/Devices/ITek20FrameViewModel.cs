/*
 * Turns a raw iTek20 byte dump into a list of parsed frames and serves them to a frame viewer as
 * parameter rows, chart series and colored byte maps. SetData fills the private frame list through
 * ITekV2FrameFactory, and GetFrames, GetChartData and the byte helpers all read that list, so
 * SetData must run before them. Each row gets a fixed set of synthetic parameters keyed from the
 * top of the ushort range. Telemetry record frames also get decoded values, keyed by ID plus a
 * packed shift/count bitmask. GetFrames rebuilds the ID set returned by
 * GetKeysOfExistingParametersInFrames, so that set reflects only the last GetFrames call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Torlafen.DataTypes;
using Torlafen.Utils.DeviceSharedObj;
using Torlafen.Utils.DeviceSharedObj.ITekV2;
using Torlafen.Utils.DeviceSharedObj.ITekV2.TelemetricDataDescription;
using Torlafen.Utils.DeviceSharedObj.TelemetricRecord.ITekV2;
using FentaTo.Log;
using Torlafen.Service.Devices;

namespace Torlafen.Service.Devices
{
    /// <summary>
    /// Each instance owns its frame list and its KnownIds set, and later calls replace the contents
    /// of both.
    /// </summary>
    public class ITek20FrameViewModel : IFrameViewModel
    {
        /// <summary>
        /// Wraps one telemetry value description for the column list. Its bitmask packs bit shift
        /// and bit count through GetBitmask, the same way AddRecordParameters builds row keys, so a
        /// selected column matches the keys in the rows.
        /// </summary>
        private class ITek20FrameParameter : IFrameParameter
        {
            private readonly ITelemetricValueInfo ValueInfo;
            private readonly ulong MaskValue;

            public ITek20FrameParameter(ITelemetricValueInfo valueInfo)
            {
                ValueInfo = valueInfo;
                MaskValue = GetBitmask(valueInfo.BitsShift, valueInfo.BitsCount);
            }

            public int ParamKey => ValueInfo.ID;
            public ulong Bitmask => MaskValue;
            public string ParamId => ValueInfo.ID.ToString();
            public string Description => ValueInfo.Description;
            public string Name => ValueInfo.Name;
            /// <summary>
            /// The synthetic columns are declared ASCII, so they are never offered for charting.
            /// </summary>
            public bool IsDrawableOnChart => ValueInfo.ValueType != ETelemetricValueType.Binary && ValueInfo.ValueType != ETelemetricValueType.ASCII;

            public override string ToString()
            {
                return string.Format("{0} - {1} - {2}", ParamKey, Name, Description);
            }
        }

        /// <summary>
        /// IDs for the synthetic row columns count down from UInt16.MaxValue: FrameTime is 65535
        /// and GenerateReason is 65529.
        /// </summary>
        private enum InternalParameters : ushort
        {
            FrameTime = UInt16.MaxValue,
            FrameStatus = UInt16.MaxValue - 1,
            FrameType = UInt16.MaxValue - 2,
            DataLen = UInt16.MaxValue - 3,
            RecordTime = UInt16.MaxValue - 4,
            FrameId = UInt16.MaxValue - 5,
            GenerateReason = UInt16.MaxValue - 6,
        };

        /// <summary>
        /// Frames are kept in stream order; SetData replaces them all and ClearData empties the
        /// list.
        /// </summary>
        private readonly List<ITekV2Frame> Frames = new List<ITekV2Frame>();

        public string Name { get; } = "iTek20";
        public DeviceType DeviceType => DeviceType.ITek20;

        /// <summary>
        /// Frame types counted as coming from the device; both FromDevice and the filter treat
        /// every other type as sent to it.
        /// </summary>
        private readonly HashSet<EITekV2FrameType> ReceivingFrameTypes = new HashSet<EITekV2FrameType>()
        {
            EITekV2FrameType.ResetDataInDataFlash,
            EITekV2FrameType.SintTelemetryRecordEx,
            EITekV2FrameType.SintTelemetryRecordDiff,
            EITekV2FrameType.SintTelemetryRecordVirtual,
            EITekV2FrameType.SintTransparentDataAtMode0,
            EITekV2FrameType.SintTransparentDataAtMode0_Tracking,
            EITekV2FrameType.SintTransparentDataCommand,
            EITekV2FrameType.SintTransparentDataUpgradeStatus,
            EITekV2FrameType.SintTransparentDataInAckMode,
            EITekV2FrameType.SintTransparentDataEEPROMRead,
            EITekV2FrameType.SintTransparentDataDumpEEPROMStatus,
            EITekV2FrameType.SintTransparentCommandInAckModeList,
            EITekV2FrameType.SintTransparentDataDumpEEPROM,
            EITekV2FrameType.SintTransparentDataEEPROMWrite,
            EITekV2FrameType.SintTransparentCommandPowerReceived,
        };

        /// <summary>
        /// Only these types are decoded as telemetry records, both for row values and for chart
        /// points.
        /// </summary>
        private readonly HashSet<EITekV2FrameType> DataFrameTypes = new HashSet<EITekV2FrameType>()
        {
            EITekV2FrameType.SintTelemetryRecordEx,
            EITekV2FrameType.SintTelemetryRecordDiff,
            EITekV2FrameType.SintTelemetryRecordVirtual,
        };

        // collection of IDs that already appeared in collected frames
        private HashSet<int> KnownIds = new HashSet<int>();

        /// <summary>
        /// Builds one column per shared telemetry description, then prepends the synthetic columns.
        /// </summary>
        public IEnumerable<IFrameParameter> GetFrameParams(int deviceSubtype = 0)
        {
            var descriptions = TelemetricDataInfo.GetInstance().GetValueDescriptionList();
            var result = new List<IFrameParameter>();

            foreach (var info in descriptions)
            {
                result.Add(new ITek20FrameParameter(info));
            }

            // generate additional frame parameters
            result.Insert(0, new ITek20FrameParameter(new TelemetricValueInfo((ushort)InternalParameters.FrameType, 0, 0, "Typ ramki", ETelemetricValueType.ASCII,
                0ul, 1d, 0d, string.Empty, "Rodzaj przesłanej ramki", string.Empty)));
            // Each Insert(0) pushes earlier entries down, so the final order is GenerateReason,
            // FrameId, RecordTime, DataLen, FrameTime, FrameStatus, FrameType, then the telemetry
            // descriptions.
            result.Insert(0, new ITek20FrameParameter(new TelemetricValueInfo((ushort)InternalParameters.FrameStatus, 0, 0, "Status ramki", ETelemetricValueType.ASCII,
                0ul, 1d, 0d, string.Empty, "Status parsowania, poprawności ramki", string.Empty)));
            result.Insert(0, new ITek20FrameParameter(new TelemetricValueInfo((ushort)InternalParameters.FrameTime, 0, 0, "Czas ramki", ETelemetricValueType.ASCII,
                0ul, 1d, 0d, string.Empty, "Czas odebrania ramki przez serwer", string.Empty)));
            result.Insert(0, new ITek20FrameParameter(new TelemetricValueInfo((ushort)InternalParameters.DataLen, 0, 0, "Rozmiar ramki", ETelemetricValueType.ASCII,
                0ul, 1d, 0d, string.Empty, "Ilość bajtów w ramce", string.Empty)));
            result.Insert(0, new ITek20FrameParameter(new TelemetricValueInfo((ushort)InternalParameters.RecordTime, 0, 0, "Czas rekordu", ETelemetricValueType.ASCII,
                0ul, 1d, 0d, string.Empty, "Czas zarejestrowania rekordu", string.Empty)));
            result.Insert(0, new ITek20FrameParameter(new TelemetricValueInfo((ushort)InternalParameters.FrameId, 0, 0, "Id ramki", ETelemetricValueType.ASCII,
                0ul, 1d, 0d, string.Empty, "Numer ramki", string.Empty)));
            result.Insert(0, new ITek20FrameParameter(new TelemetricValueInfo((ushort)InternalParameters.GenerateReason, 0, 0, "Przyczyna", ETelemetricValueType.ASCII,
                0ul, 1d, 0d, string.Empty, "Powód wygenerowania ramki", string.Empty)));

            return result;
        }

        public IEnumerable<DeviceSubtype> GetDeviceSubtypes()
        {
            return Enumerable.Empty<DeviceSubtype>();
        }

        public HashSet<int> GetKeysOfExistingParametersInFrames()
        {
            // Returns the live set, not a copy; each GetFrames call replaces its contents, and it
            // is empty before the first call.
            return KnownIds;
        }

        public IEnumerable<FrameTypeInfo> GetFrameTypes()
        {
            var frameTypes = new List<FrameTypeInfo>();

            // Every enum value is offered as a custom filter type, named by its enum identifier.
            foreach (EITekV2FrameType value in Enum.GetValues(typeof(EITekV2FrameType)))
            {
                frameTypes.Add(new FrameTypeInfo { Id = (int)value, Name = value.ToString() });
            }

            return frameTypes;
        }

        public void SetData(byte[] devData)
        {
            // The list is cleared first, so a null or empty input leaves no frames from a previous
            // load.
            Frames.Clear();
            if (devData == null || devData.Length == 0)
            {
                return;
            }
            using (var stream = new MemoryStream(devData))
            {
                stream.Seek(0, SeekOrigin.Begin);
                // The factory returns null once the stream holds no further frame. A parse
                // exception is logged as a warning and stops reading, and frames added before it
                // are kept.
                try
                {
                    var frameFactory = new ITekV2FrameFactory();
                    var frame = frameFactory.FromStream(stream);
                    while (frame != null)
                    {
                        Frames.Add(frame);
                        frame = frameFactory.FromStream(stream);
                    }
                }
                catch (Exception ex)
                {
                    Logs.Log(Logs.LogLevel.Warning, ex);
                }
            }
        }

        public void ClearData()
        {
            Frames.Clear();
        }

        public IEnumerable<FrameViewItem> GetFrames(FrameFilter filter)
        {
            // Clearing here makes KnownIds describe only the frames that pass this filter.
            KnownIds.Clear();
            // The descriptions are fetched once per call and reused for every frame.
            var telemetry = TelemetricDataInfo.GetInstance().GetValueDescriptionList();
            var result = new List<FrameViewItem>();
            foreach (var frame in Frames)
            {
                if (Fulfill(frame, filter))
                {
                    var item = new FrameViewItem();
                    item.FromDevice = ReceivingFrameTypes.Contains(frame.FrameType);
                    item.FrameData = frame;
                    // Synthetic and record values share one dictionary per row, so their keys must
                    // not collide.
                    AddInternalParameters(frame, item.Parameters);
                    if (DataFrameTypes.Contains(frame.FrameType))
                    {
                        AddRecordParameters(frame, item.Parameters, telemetry, KnownIds);
                    }
                    result.Add(item);
                }
            }
            return result;
        }

        /// <summary>
        /// Checks run in order: all frames, then direction, then the explicit list of type IDs. A
        /// frame matching any check is kept, and any type outside ReceivingFrameTypes counts as
        /// sent.
        /// </summary>
        private bool Fulfill(ITekV2Frame frame, FrameFilter filter)
        {
            if (filter.AllFrames)
            {
                return true;
            }
            if (filter.ReceivedFromDevice && ReceivingFrameTypes.Contains(frame.FrameType))
            {
                return true;
            }
            if (filter.SentToDevice && !ReceivingFrameTypes.Contains(frame.FrameType))
            {
                return true;
            }
            return filter.CustomFrames.Contains((int)frame.FrameType);
        }

        private void AddRecordParameters(ITekV2Frame frame, Dictionary<ParameterFullKey, FrameParameterViewItem> parameters,
            IEnumerable<ITelemetricValueInfo> telemetry, HashSet<int> knownIds)
        {
            // CompareValue is whole seconds since DateTime.MinValue (ticks divided by ticks per
            // second), so rows sort by time while the text shows local time in general format.
            parameters.Add(new ParameterFullKey((ushort)InternalParameters.RecordTime, 0),
                new FrameParameterViewItem { Value = frame.RecordTime.ToLocalTime().ToString("G"), CompareValue = frame.RecordTime.Ticks / TimeSpan.TicksPerSecond });
            var reason = ((FrV2RequestTelemetryRecord)frame).GenerateReason;
            parameters.Add(new ParameterFullKey((ushort)InternalParameters.GenerateReason, 0),
                new FrameParameterViewItem { Value = reason.ToString(), CompareValue = (int)reason });
            foreach (var value in telemetry)
            {
                // GetValue returns null when the frame has no value for this ID and bit range;
                // only non-null values become columns.
                var paramValue = ((FrV2RequestTelemetryRecord)frame).GetValue((ushort)value.ID,
                    (ushort)value.BitsShift, (ushort)value.BitsCount);
                if (paramValue != null)
                {
                    // The ID is recorded before the Add, so it stays known even if the Add throws.
                    knownIds.Add(value.ID);
                    // Two descriptions with the same ID, shift and count produce the same key, and
                    // Dictionary.Add then throws. The catch logs that description and skips only
                    // that value, so the rest of the row is still built.
                    try
                    {
                        parameters.Add(new ParameterFullKey(value.ID, GetBitmask(value.BitsShift, value.BitsCount)),
                            new FrameParameterViewItem
                            {
                                Value = paramValue.ToString(),
                                IsNaN = paramValue.IsNAvalue,
                                CompareValue = paramValue.LValue,
                                IsVirtual = (frame as FrV2RequestTelemetryRecord)?.IsVirtualValue((ushort)value.ID) ?? false
                            });
                    }
                    catch
                    {
                        Logs.Log(Logs.LogLevel.Warning, "Param: {0}, Id: {1}, Pos: {2}, Cnt: {3}"
                            , value.Name, value.ID, value.BitsShift, value.BitsCount);
                    }
                }
            }
        }

        private void AddInternalParameters(ITekV2Frame frame, Dictionary<ParameterFullKey, FrameParameterViewItem> parameters)
        {
            // For virtual frames the type text gets a subframe suffix: " (full)" for
            // SintTelemetryRecordEx and " (diff)" for any other, e.g. "SintTelemetryRecordVirtual
            // (diff)".
            var virtFrame = frame as FrV2RequestTelemetryRecordVirtual;
            string type = "";
            if (virtFrame != null)
            {
                type = virtFrame.SubframeType == EITekV2FrameType.SintTelemetryRecordEx ? " (full)" : " (diff)";
            }

            // These five columns are added for every frame, while record time and reason are added
            // only to telemetry record frames.
            parameters.Add(new ParameterFullKey((ushort)InternalParameters.FrameTime, 0),
                new FrameParameterViewItem { Value = frame.CreationTime.ToLocalTime().ToString("G"), CompareValue = frame.CreationTime.Ticks / TimeSpan.TicksPerSecond });
            parameters.Add(new ParameterFullKey((ushort)InternalParameters.FrameStatus, 0),
                new FrameParameterViewItem { Value = frame.Status.ToString(), CompareValue = (UInt32)frame.Status });
            parameters.Add(new ParameterFullKey((ushort)InternalParameters.FrameType, 0),
                new FrameParameterViewItem { Value = frame.FrameType.ToString() + type, CompareValue = (int)frame.FrameType });
            parameters.Add(new ParameterFullKey((ushort)InternalParameters.DataLen, 0),
                new FrameParameterViewItem { Value = frame.Buffer.Length.ToString(), CompareValue = frame.Buffer.Length });
            parameters.Add(new ParameterFullKey((ushort)InternalParameters.FrameId, 0),
                new FrameParameterViewItem { Value = frame.FrameId.ToString(), CompareValue = frame.FrameId });
        }

        /// <summary>
        /// Builds one time series for the selected parameter from telemetry record frames, taken in
        /// list order.
        /// </summary>
        public IEnumerable<FrameParameterChartValue> GetChartData(ParameterFullKey paramFullKey)
        {
            var res = new List<FrameParameterChartValue>();
            // Unpacks the shift from the key's bitmask, which GetBitmask built with the shift
            // placed from bit 16 upward.
            var bitShift = (ushort)(paramFullKey.Bitmask >> 16);
            var bitCount = (ushort)(paramFullKey.Bitmask & 0x0000_0000_000F_FFFF);
            DateTime lastInsertedTime = DateTime.MinValue;
            foreach (var frame in Frames)
            {
                if (!DataFrameTypes.Contains(frame.FrameType))
                {
                    continue;
                }
                // Keeps times strictly increasing. With record times 10, 12, 11, 12, 13 only 10,
                // 12 and 13 are read, and the time advances even when the value turns out absent.
                if (lastInsertedTime >= frame.RecordTime)
                {
                    continue;
                }
                lastInsertedTime = frame.RecordTime;

                // The value is read with the same ID and unpacked shift and count that identify
                // the column.
                var value = ((FrV2RequestTelemetryRecord)frame).GetValue((ushort)paramFullKey.Key, bitShift, bitCount);
                if (value != null)
                {
                    var chartValue = new FrameParameterChartValue
                    {
                        Time = frame.RecordTime.ToLocalTime(),
                        Value = value.LValue
                    };
                    res.Add(chartValue);
                }
            }
            return res;
        }

        public byte[] GetFrameBytes(FrameViewItem frame)
        {
            return ((ITekV2Frame)frame.FrameData).Buffer;
        }

        public Dictionary<int, Color> GetFrameBytesColors(FrameViewItem fr)
        {
            var frame = (ITekV2Frame)fr.FrameData;

            // By default the first eight header bytes and the last two bytes of the buffer are
            // green.
            var interestingBytes = new List<int> { 0, 1, 2, 3, 4, 5, 6, 7, frame.Buffer.Length - 2, frame.Buffer.Length - 1 };
            var underlinedBytes = new List<int>();
            List<int> blueBytes;
            switch (frame.FrameType)
            {
                case EITekV2FrameType.SintTelemetryRecordEx:
                    blueBytes = ((FrV2RequestTelemetryRecord)fr.FrameData).TelemetryValueStartIndexes;
                    break;
                case EITekV2FrameType.SintTelemetryRecordDiff:
                    blueBytes = ((FrV2RequestTelemetryRecordDiff)fr.FrameData).TelemetryValueStartIndexes;
                    break;
                case EITekV2FrameType.SintTelemetryRecordVirtual:
                    blueBytes = ((FrV2RequestTelemetryRecordVirtual)fr.FrameData).TelemetryValueStartIndexes;
                    // In virtual frames only bytes 0 to 3 and the last two stay green. Bytes 4 to
                    // 11, and two bytes placed after a length field, are deep pink.
                    interestingBytes = new List<int> { 0, 1, 2, 3, frame.Buffer.Length - 2, frame.Buffer.Length - 1 };
                    // lenStart is the UInt16 read with BitConverter at offset 6, plus 10. For
                    // example, a stored 20 gives lenStart 30, which marks bytes 32 and 33.
                    var bitsLen = BitConverter.ToUInt16(frame.Buffer, 6);
                    int lenStart = bitsLen + 10;
                    underlinedBytes = new List<int>() { 4, 5, 6, 7, 8, 9, 10, 11, lenStart + 2, lenStart + 3 };
                    break;
                default:
                    blueBytes = new List<int>();
                    break;
            }
            // A frame without start indexes gets no coloring at all, not even the green header
            // bytes.
            if (blueBytes == null)
            {
                return new Dictionary<int, Color>();
            }

            var parsedBytes = new Dictionary<int, Color>();
            // All three lists go through Dictionary.Add, so an index listed twice throws
            // ArgumentException.
            foreach (var bytes in blueBytes)
            {
                parsedBytes.Add(bytes, Color.Blue);
            }
            foreach (var intrBytes in interestingBytes)
            {
                parsedBytes.Add(intrBytes, Color.Green);
            }
            foreach (var udlBytes in underlinedBytes)
            {
                parsedBytes.Add(udlBytes, Color.DeepPink);
            }

            return parsedBytes;
        }

        public string GetFrameExtraInfo(FrameViewItem frame)
        {
            var frameInfo = ((ITekV2Frame)frame.FrameData).GetInfo();
            return frameInfo;
        }

        public List<byte> GetContipressureKeys(FrameViewItem frame)
        {
            // This device reports no tire keys; null is returned for every frame.
            return null;
        }

        /// <summary>
        /// Frame times for this device are normalized to UTC.
        /// </summary>
        public DateTime NormalizeFrameTime(DateTime value)
        {
            return value.ToUniversalTime();
        }

        /// <summary>
        /// Packs the bit position into bits 16 and up and the count into the low bits. For example,
        /// position 8 and count 4 give 0x80004.
        /// </summary>
        private static ulong GetBitmask(int pos, int count)
        {
            return ((ulong)pos << 16) + (ulong)count;
        }
    }
}
