/*
 * Turns a raw byte dump of device frames into table rows, chart series and byte highlights for a
 * frame viewer. SetData splits the bytes into parsed frames held in Frames, using the subtype last
 * chosen through GetFrameParams, so GetFrameParams should run first. GetFrameParams fills
 * Parameters with eleven synthetic negative-keyed fields followed by the subtype's catalogue
 * parameters, and GetFrames reads that list to pick which record values become columns.
 * GetChartData builds one time series from the data frames. GetFrameBytes and GetFrameBytesColors
 * take back a row made by GetFrames and reach its frame through the stored FrameData.
 */
using Torlafen.DataTypes;
using Torlafen.Utils.DeviceSharedObj;
using Torlafen.Utils.DeviceSharedObj.Teltonika2021;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace Torlafen.Service.Devices
{
	public class FmbFramesViewModel : IFrameViewModel
	{
		/// <summary>
		/// Parsed frames in stream order; refilled by SetData, emptied by ClearData, and read by
		/// GetFrames, GetChartData and GetKeysOfExistingParametersInFrames.
		/// </summary>
		readonly List<TeltonikaFrame> Frames = new List<TeltonikaFrame>();
		/// <summary>
		/// Cached column list for DeviceSubtype. GetFrames only shows record values whose key
		/// appears here, so until GetFrameParams has run, rows carry only the frame and position
		/// fields.
		/// </summary>
		readonly List<IFrameParameter> Parameters = new List<IFrameParameter>();
		/// <summary>
		/// Frame types that IsFromDevice counts as coming from the device, alongside command
		/// answers recognised by message type.
		/// </summary>
		readonly HashSet<TeltonikaFrame.EFrameType> ReceivingFrameTypes = new HashSet<TeltonikaFrame.EFrameType>(new[]
		{
			TeltonikaFrame.EFrameType.FRAMEDATA, TeltonikaFrame.EFrameType.FRAMEDATA_PDP, TeltonikaFrame.EFrameType.FRAMEACK, TeltonikaFrame.EFrameType.FRAMEDATAWITHENCODED,
		});
		/// <summary>
		/// Frame types whose records are charted; GetChartData skips every other type,
		/// acknowledgements included.
		/// </summary>
		readonly HashSet<TeltonikaFrame.EFrameType> DataFrameTypes = new HashSet<TeltonikaFrame.EFrameType>(new[]
		{
			TeltonikaFrame.EFrameType.FRAMEDATAWITHENCODED, TeltonikaFrame.EFrameType.FRAMEDATA, TeltonikaFrame.EFrameType.FRAMEDATA_PDP,
		});

		public string Name => "FMB";
		public DeviceType DeviceType => DeviceType.FMB3;

		/// <summary>
		/// Serves both as the cache key for Parameters and as the subtype given to each frame built
		/// in SetData; starts at the enum's zero value.
		/// </summary>
		ETeltonikaSubtype DeviceSubtype { get; set; }

		/// <summary>
		/// Synthetic keys for values read from frame and record fields rather than from the
		/// parameter catalogue; GetChartData uses Enum.IsDefined on these values to tell them apart
		/// from catalogue keys.
		/// </summary>
		enum InternalParameters
		{
			FrameTime = -1,
			FrameStatus = -2,
			FrameType = -3,
			RecordsCount = -4,
			RecordTime = -5,
			Longitude = -6,
			Latitude = -7,
			Direction = -8,
			Satellites = -9,
			Altitude = -10,
			SpeedGps = -11
		}

		/// <summary>
		/// Internal fields kept off charts: times, coordinates and frame-level values. The four
		/// members left out of this set are exactly the ones GetInternalParameter can turn into
		/// chart values.
		/// </summary>
		static readonly HashSet<InternalParameters> NonDrawableInternalParameters = new HashSet<InternalParameters>(new[]
		{
			InternalParameters.FrameType, InternalParameters.FrameTime, InternalParameters.FrameStatus, InternalParameters.RecordTime,
			InternalParameters.Latitude, InternalParameters.Longitude, InternalParameters.RecordsCount,
		});

		/// <summary>
		/// Column for a whole catalogue parameter; its zero bitmask tells ConvertParameter and
		/// GetChartData to use the raw numeric or byte value.
		/// </summary>
		class FmbParameter : IFrameParameter
		{
			readonly TeltonikaParamInfo ParamInfo;
			public FmbParameter(TeltonikaParamInfo paramInfo)
			{
				ParamInfo = paramInfo;
			}
			public int ParamKey => ParamInfo.ID;
			public ulong Bitmask => 0UL;
			public string ParamId => ParamInfo.ID.ToString();
			public string Description => ParamInfo.Description;
			public string Name => ParamInfo.Name;
			/// <summary>
			/// Any int can be cast to the enum, and only keys equal to a listed member are hidden,
			/// so catalogue keys count as drawable.
			/// </summary>
			public bool IsDrawableOnChart => !NonDrawableInternalParameters.Contains((InternalParameters)ParamKey);
			public override string ToString() => $"{ParamKey} - {Name} - {Description}";
		}

		/// <summary>
		/// Column for one bit-field of a catalogue parameter; it shares ParamKey with its parent,
		/// and a non-zero Bitmask makes ConvertParameter and GetChartData read a single flag
		/// through GetBinaryValue.
		/// </summary>
		class FmbBinParameter : IFrameParameter
		{
			readonly IBinParameterInfo ParamInfo;
			public FmbBinParameter(IBinParameterInfo paramInfo)
			{
				ParamInfo = paramInfo;
			}
			public int ParamKey => ParamInfo.ID;
			public ulong Bitmask => ParamInfo.Bitmask;
			public string ParamId => ParamInfo.ID.ToString();
			public string Description => ParamInfo.Description;
			public string Name => ParamInfo.Name;
			public bool IsDrawableOnChart => !NonDrawableInternalParameters.Contains((InternalParameters)ParamKey);
			public override string ToString() => $"{ParamKey} - {Name} - {Description}";
		}

		/// <summary>
		/// Payload stored on each FrameViewItem so later byte queries can find the source frame;
		/// RecordIndex is -1 for a row standing for a frame without records.
		/// </summary>
		class FrameData
		{
			public TeltonikaFrame Frame { get; set; }
			public int RecordIndex { get; set; }
		}

		public void Initialize()
		{

		}

		/// <summary>
		/// Rebuilds only when the subtype changes or the list is empty; otherwise it returns the
		/// same cached list instance.
		/// </summary>
		public IEnumerable<IFrameParameter> GetFrameParams(int deviceSubtype = 0)
		{
			// DeviceSubtype starts at 0, so a first call with 0 still rebuilds, because Parameters
			// is empty.
			if((int)DeviceSubtype == deviceSubtype && Parameters.Count > 0)
				return Parameters;

			Parameters.Clear();

			var paramInfos = GetParamInfos(deviceSubtype).ToList();

			// Each Insert goes to index 0, so the final order is the reverse of these calls:
			// FrameTime, Status, FrameType, RecordsCount, RecordTime, Longitude, Latitude,
			// Direction, Satellites, Altitude, SpeedGPS, then the catalogue entries.
			paramInfos.Insert(0, new FmbParameter(new TeltonikaParamInfo((int)InternalParameters.SpeedGps, "SpeedGPS", 0, ESignType.UNSIGNED, 0, 0, 1, "km/h",
													"Prędkość na podstawie GPS",
													string.Empty)));
			paramInfos.Insert(0, new FmbParameter(new TeltonikaParamInfo((int)InternalParameters.Altitude, "Altitude", 0, ESignType.UNSIGNED, 0, 0, 1, "m",
													"Wysokość nad poziomem morza",
													string.Empty)));
			paramInfos.Insert(0, new FmbParameter(new TeltonikaParamInfo((int)InternalParameters.Satellites, "Satellites", 0, ESignType.UNSIGNED, 0, 0, 1, string.Empty,
													"Ilość satelitów",
													string.Empty)));
			paramInfos.Insert(0, new FmbParameter(new TeltonikaParamInfo((int)InternalParameters.Direction, "Direction", 0, ESignType.UNSIGNED, 0, 0, 1, string.Empty,
													"Kierunek poruszania",
													string.Empty)));
			paramInfos.Insert(0, new FmbParameter(new TeltonikaParamInfo((int)InternalParameters.Latitude, "Latitude", 0, ESignType.UNSIGNED, 0, 0, 1, string.Empty,
													"Szerokość geograficzna GPS",
													string.Empty)));
			paramInfos.Insert(0, new FmbParameter(new TeltonikaParamInfo((int)InternalParameters.Longitude, "Longitude", 0, ESignType.UNSIGNED, 0, 0, 1, string.Empty,
													"Długość geograficzna GPS",
													string.Empty)));
			paramInfos.Insert(0, new FmbParameter(new TeltonikaParamInfo((int)InternalParameters.RecordTime, "RecordTime", 0, ESignType.UNSIGNED, 0, 0, 1, string.Empty,
													"Czas zarejestrowania rekordu",
													string.Empty)));
			paramInfos.Insert(0, new FmbParameter(new TeltonikaParamInfo((int)InternalParameters.RecordsCount, "RecordsCount", 0, ESignType.UNSIGNED, 0, 0, 1, string.Empty,
													"Ilość rekordów w ramce",
													string.Empty)));
			paramInfos.Insert(0, new FmbParameter(new TeltonikaParamInfo((int)InternalParameters.FrameType, "FrameType", 0, ESignType.UNSIGNED, 0, 0, 1, string.Empty,
													"Typ ramki",
													string.Empty)));
			paramInfos.Insert(0, new FmbParameter(new TeltonikaParamInfo((int)InternalParameters.FrameStatus, "Status", 0, ESignType.UNSIGNED, 0, 0, 1, string.Empty,
													"Status ramki",
													string.Empty)));
			paramInfos.Insert(0, new FmbParameter(new TeltonikaParamInfo((int)InternalParameters.FrameTime, "FrameTime", 0, ESignType.UNSIGNED, 0, 0, 1, string.Empty,
													"Czas odebrania ramki",
													string.Empty)));

			Parameters.AddRange(paramInfos);
			// Set only after the list is filled, so the cache check above matches the list just
			// built.
			DeviceSubtype = (ETeltonikaSubtype)deviceSubtype;
			return Parameters;
		}
		/// <summary>
		/// Lazy sequence in which each catalogue parameter comes directly before its own bit-field
		/// entries.
		/// </summary>
		IEnumerable<IFrameParameter> GetParamInfos(int deviceSubtype)
		{
			foreach(var paramInfo in TeltonikaParametersInfo.GetInstance().GetParamInfoList(deviceSubtype))
			{
				yield return new FmbParameter(paramInfo);

				foreach(var bparamInfo in paramInfo.GetBinaryParamList())
				{
					yield return new FmbBinParameter(bparamInfo);
				}
			}
		}

		public IEnumerable<DeviceSubtype> GetDeviceSubtypes()
		{
			return Enum.GetValues(typeof(ETeltonikaSubtype)).OfType<ETeltonikaSubtype>().Select(x => new DeviceSubtype((int)x, x.ToString()));
		}

		/// <summary>
		/// Always holds all eleven internal keys, then adds every parameter ID found in any record;
		/// the set drops repeats across records.
		/// </summary>
		public HashSet<int> GetKeysOfExistingParametersInFrames()
		{
			var keys = new HashSet<int>();

			foreach(InternalParameters val in Enum.GetValues(typeof(InternalParameters)))
				keys.Add((int)val);

			foreach(var frame in Frames)
			{
				if(frame.Records != null)
				{
					foreach(var record in frame.Records)
					{
						foreach(var par in record.GetParamValues())
							keys.Add(par.ID);
					}
				}
			}

			return keys;
		}

		/// <summary>
		/// Ids are the enum's integer values, the same numbers Fulfill matches against
		/// CustomFrames.
		/// </summary>
		public IEnumerable<FrameTypeInfo> GetFrameTypes()
		{
			var types = new List<FrameTypeInfo>();

			foreach(TeltonikaFrame.EFrameType frameType in Enum.GetValues(typeof(TeltonikaFrame.EFrameType)))
			{
				if(frameType == TeltonikaFrame.EFrameType.UNUSED_PRIHIBITED)
					continue;

				types.Add(new FrameTypeInfo
				{
					Id = (int)frameType,
					Name = frameType.ToString()
				});
			}

			return types;
		}

		public void SetData(byte[] devData)
		{
			// Cleared first, so null or empty input leaves no stale frames.
			Frames.Clear();

			if(devData == null || devData.Length == 0)
				return;

			var data = new MemoryStream(devData);
			data.Seek(0L, SeekOrigin.Begin);

			// A fresh frame is built for each pass, and the loop ends as soon as FromStream
			// returns false. Frames take the current DeviceSubtype, so set it through
			// GetFrameParams before loading.
			for(var frame = new TeltonikaFrame(0, null, DeviceSubtype);
				frame.FromStream(data);
				frame = new TeltonikaFrame(0, null, DeviceSubtype))
			{
				// Each frame is parsed before it is stored, so Records and the other parsed fields
				// are ready for the queries.
				frame.Parse();
				Frames.Add(frame);
			}
		}

		public void ClearData()
		{
			Frames.Clear();
		}

		/// <summary>
		/// Produces one row per record, or a single row for a frame whose Records is null or empty;
		/// rows follow frame order, then record order.
		/// </summary>
		public IEnumerable<FrameViewItem> GetFrames(FrameFilter filter)
		{
			var result = new List<FrameViewItem>();

			foreach(var frame in Frames)
			{
				if(!Fulfill(frame, filter))
					continue;

				// Record-less frames still get a row, holding only the four frame fields and
				// RecordIndex -1, so GetFrameBytesColors leaves them uncoloured.
				if(frame.Records == null || frame.Records.Count == 0)
				{
					var frameItem = new FrameViewItem();
					frameItem.FromDevice = IsFromDevice(frame);
					frameItem.FrameData = new FrameData
					{
						Frame = frame,
						RecordIndex = -1,
					};
					AppendFrameParameters(frameItem.Parameters, frame);
					result.Add(frameItem);
					continue;
				}

				for(var i = 0; i < frame.Records.Count; i++)
				{
					var record = frame.Records[i];
					var frameItem = new FrameViewItem();
					frameItem.FromDevice = IsFromDevice(frame);
					frameItem.FrameData = new FrameData
					{
						Frame = frame,
						RecordIndex = i,
					};

					// Frame fields are copied into each record row of that frame; with four frame
					// keys and seven record keys, every row starts with eleven entries.
					AppendFrameParameters(frameItem.Parameters, frame);
					AppendInternalRecordParameters(frameItem.Parameters, record);

					// Walks the column list, not the record, so values whose key is missing from
					// Parameters never appear. Dictionary.Add throws if two columns share both key
					// and bitmask.
					foreach(var param in Parameters)
					{
						var paramValue = record.GetParamValue(param.ParamKey);

						if(paramValue == null)
							continue;

						var frameParam = ConvertParameter(paramValue, param.Bitmask);
						frameItem.Parameters.Add(new ParameterFullKey(param.ParamKey, param.Bitmask), frameParam);
					}

					result.Add(frameItem);
				}
			}

			return result;
		}

		/// <summary>
		/// Anything not matched here counts as sent to the device, both for the filter and for the
		/// row's FromDevice flag.
		/// </summary>
		bool IsFromDevice(TeltonikaFrame frame)
		{
			return ReceivingFrameTypes.Contains(frame.FrameType) ||
				   frame.MessageType == TeltonikaFrame.EMessageType.GPRSCOMMANDANSWER ||
				   frame.MessageType == TeltonikaFrame.EMessageType.UDPCOMMANDANSWER;
		}

		/// <summary>
		/// Whole parameters show their byte data as hex or, without bytes, the number; masked ones
		/// show 1 or 0 for the selected flag.
		/// </summary>
		FrameParameterViewItem ConvertParameter(ParamValue val, ulong bitmask)
		{
			FrameParameterViewItem item;

			if(bitmask == 0UL)
			{
				// Byte data wins over LValue when present. Only the first 16 bytes are shown, so a
				// 20-byte value renders as 32 hex digits, and CompareValue stays 0 in this branch.
				if(val.VarValue != null && val.VarValue.Length > 0)
				{
					var len = Math.Min(val.VarValue.Length, 16);

					item = new FrameParameterViewItem
					{
						Value = string.Concat(val.VarValue.Take(len).Select(x => x.ToString("X2"))),
					};
				}
				else
				{
					item = new FrameParameterViewItem
					{
						Value = val.LValue.ToString(),
						CompareValue = val.LValue,
					};
				}
			}
			else
			{
				var bval = val.GetBinaryValue(bitmask);
				item = new FrameParameterViewItem
				{
					Value = bval ? "1" : "0",
					CompareValue = bval ? 1 : 0,
				};
			}

			// An error keeps the formatted text but adds a marker, so 42 becomes 42!, and sets
			// IsNaN.
			if(val.ValueError)
			{
				item.Value += "!";
				item.IsNaN = true;
			}

			return item;
		}

		/// <summary>
		/// Adds the seven record-level internal fields. The text uses local time and fixed
		/// decimals, while CompareValue holds an integer form: whole seconds of the raw timestamp,
		/// coordinates times a million (52.1234567 truncates to 52123456), altitude times ten
		/// (123.4 gives 1234).
		/// </summary>
		void AppendInternalRecordParameters(Dictionary<ParameterFullKey, FrameParameterViewItem> parameters, TeltonikaRecord record)
		{
			parameters.Add(new ParameterFullKey((int)InternalParameters.RecordTime, 0), new FrameParameterViewItem { Value = record.RTCDate.ToLocalTime().ToString("G"), CompareValue = record.RTCDate.Ticks / TimeSpan.TicksPerSecond, });
			parameters.Add(new ParameterFullKey((int)InternalParameters.Latitude, 0), new FrameParameterViewItem { Value = record.Latitude.ToString("F6"), CompareValue = (long)(record.Latitude * 1e6), });
			parameters.Add(new ParameterFullKey((int)InternalParameters.Longitude, 0), new FrameParameterViewItem { Value = record.Longitude.ToString("F6"), CompareValue = (long)(record.Longitude * 1e6), });
			parameters.Add(new ParameterFullKey((int)InternalParameters.Satellites, 0), new FrameParameterViewItem { Value = record.SatelitesCount.ToString(), CompareValue = record.SatelitesCount, });
			parameters.Add(new ParameterFullKey((int)InternalParameters.Direction, 0), new FrameParameterViewItem { Value = record.Direction.ToString(), CompareValue = record.Direction, });
			parameters.Add(new ParameterFullKey((int)InternalParameters.Altitude, 0), new FrameParameterViewItem { Value = record.Altitude.ToString("F1"), CompareValue = (long)(record.Altitude * 10), });
			parameters.Add(new ParameterFullKey((int)InternalParameters.SpeedGps, 0), new FrameParameterViewItem { Value = record.SpeedGPS.ToString(), CompareValue = record.SpeedGPS });
		}

		/// <summary>
		/// Adds the four frame-level internal fields; RecordsCount falls back to 0 when Records is
		/// null. Time compares as whole seconds of the raw CreationTime, not of the local display
		/// value.
		/// </summary>
		void AppendFrameParameters(IDictionary<ParameterFullKey, FrameParameterViewItem> parameters, TeltonikaFrame frame)
		{
			parameters.Add(new ParameterFullKey((int)InternalParameters.FrameTime, 0), new FrameParameterViewItem { Value = frame.CreationTime.ToLocalTime().ToString("G"), CompareValue = frame.CreationTime.Ticks / TimeSpan.TicksPerSecond, });
			parameters.Add(new ParameterFullKey((int)InternalParameters.FrameStatus, 0), new FrameParameterViewItem { Value = frame.Status.ToString(), CompareValue = (uint)frame.Status, });
			parameters.Add(new ParameterFullKey((int)InternalParameters.FrameType, 0), new FrameParameterViewItem { Value = frame.FrameType.ToString(), CompareValue = (uint)frame.FrameType, });
			parameters.Add(new ParameterFullKey((int)InternalParameters.RecordsCount, 0), new FrameParameterViewItem { Value = frame.Records != null ? frame.Records.Count.ToString() : "0", CompareValue = frame.Records != null ? frame.Records.Count : 0, });
		}


		/// <summary>
		/// The conditions are ORed: AllFrames passes everything, the two direction flags use
		/// IsFromDevice, and CustomFrames matches by frame-type id. With every flag off and an
		/// empty set, no frame passes.
		/// </summary>
		bool Fulfill(TeltonikaFrame frame, FrameFilter filter)
		{
			if(filter.AllFrames)
				return true;

			if(filter.ReceivedFromDevice && IsFromDevice(frame))
				return true;

			if(filter.SentToDevice && !IsFromDevice(frame))
				return true;

			return filter.CustomFrames.Contains((int)frame.FrameType);
		}

		/// <summary>
		/// Builds a time series for one key from data frames only; internal keys come from
		/// GetInternalParameter, the rest are read from the record.
		/// </summary>
		public IEnumerable<FrameParameterChartValue> GetChartData(ParameterFullKey paramFullKey)
		{
			var values = new List<FrameParameterChartValue>();

			var isInternal = Enum.IsDefined(typeof(InternalParameters), paramFullKey.Key);
			// Shared across all frames, so a record whose RTCDate is not later than the last one
			// seen is skipped, earlier-dated records in later frames included.
			var last = DateTime.MinValue;

			foreach(var frame in Frames)
			{
				if(!DataFrameTypes.Contains(frame.FrameType) || frame.Records == null)
					continue;

				foreach(var record in frame.Records)
				{
					//Multiple records can have the same RTCDate, we filter records by value
					//to avoid drawing wrong (multiple values on the same point) chart.
					if(last >= record.RTCDate)
						continue;

					// Updated before the value check, so a record lacking the parameter still
					// blocks later records with the same or an earlier timestamp.
					last = record.RTCDate;

					var paramValue = isInternal ? GetInternalParameter(record, paramFullKey.Key) : record.GetParamValue(paramFullKey.Key);

					if(paramValue == null)
						continue;

					// Masked keys chart 1 or 0; whole keys chart LValue and ignore any byte data.
					var paramChartValue = new FrameParameterChartValue
					{
						Time = record.RTCDate.ToLocalTime(),
						Value = paramFullKey.Bitmask == 0UL ? paramValue.LValue : (paramValue.GetBinaryValue(paramFullKey.Bitmask) ? 1 : 0)
					};

					values.Add(paramChartValue);
				}
			}

			return values;
		}

		/// <summary>
		/// Only the four drawable internal fields give values, cut to whole numbers (altitude 123.4
		/// charts as 123); any other key gives null, so GetChartData yields no points for it.
		/// </summary>
		ParamValue GetInternalParameter(TeltonikaRecord record, int paramKey)
		{
			switch((InternalParameters)paramKey)
			{
			case InternalParameters.Altitude:
				return new ParamValue { ID = paramKey, LValue = (long)record.Altitude };
			case InternalParameters.Direction:
				return new ParamValue { ID = paramKey, LValue = (long)record.Direction };
			case InternalParameters.Satellites:
				return new ParamValue { ID = paramKey, LValue = (long)record.SatelitesCount };
			case InternalParameters.SpeedGps:
				return new ParamValue { ID = paramKey, LValue = (long)record.SpeedGPS };
			default:
				return null;
			}
		}

		/// <summary>
		/// The cast needs a row made by GetFrames; all rows of one frame return that frame's whole
		/// Buffer.
		/// </summary>
		public byte[] GetFrameBytes(FrameViewItem frame)
		{
			var frameData = ((FrameData)frame.FrameData);
			return frameData.Frame.Buffer;
		}

		/// <summary>
		/// Colours the selected record's bytes: its first byte blue, and each parameter-ID byte
		/// strictly inside the record green. A row without a record, or with an index outside
		/// RecordsStartIndexes, gets an empty map.
		/// </summary>
		public Dictionary<int, Color> GetFrameBytesColors(FrameViewItem frame)
		{
			var colors = new Dictionary<int, Color>();
			var frameData = frame.FrameData as FrameData;
			if(frameData == null)
				return colors;

			var diagnosticInfo = frameData.Frame.DiagnosticInfo;

			if(diagnosticInfo != null && frameData.RecordIndex >= 0 && frameData.RecordIndex < diagnosticInfo.RecordsStartIndexes.Count)
			{
				var start = diagnosticInfo.RecordsStartIndexes[frameData.RecordIndex];
				colors.Add(start, Color.Blue);

				// The record ends where the next one starts, or at the end of the buffer for the
				// last record.
				var end = frameData.RecordIndex + 1 < diagnosticInfo.RecordsStartIndexes.Count ? diagnosticInfo.RecordsStartIndexes[frameData.RecordIndex + 1] : frameData.Frame.Buffer.Length;

				// Each ID start expands to IDsize consecutive offsets, so start 40 with IDsize 2
				// gives 40 and 41. The strict test against start keeps the blue start byte from
				// being added a second time, which Dictionary.Add would reject.
				foreach(var index in diagnosticInfo.ParamIDStartIndexes.SelectMany(i => Enumerable.Range(i, diagnosticInfo.IDsize)))
				{
					if(index > start && index < end)
						colors.Add(index, Color.Green);
				}
			}

			return colors;
		}

		public string GetFrameExtraInfo(FrameViewItem frame)
		{
			return string.Empty;
		}

		public List<byte> GetContipressureKeys(FrameViewItem frame)
		{
			return null;
		}

		/// <summary>
		/// Converts to UTC, unlike frame and record times, which are shown in local time.
		/// </summary>
		public DateTime NormalizeFrameTime(DateTime value)
		{
			return value.ToUniversalTime();
		}
	}
}
