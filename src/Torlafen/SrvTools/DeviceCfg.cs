/*
 * Turns one raw device record into a packet of parameter values, using the sensor configs held for
 * a single device and per-device smoothing state that lasts across records. Sensors are staged
 * into the back dictionaries with AddSensor, SetSensorCCP and AddCompoundSensor, and take effect
 * only after FlushSensorList swaps them into the active ones. ProcessData walks the active sensors
 * in three passes. Plain sensors go first and update the ignition counters. Source-based sensors
 * follow and read those counters for fuel smoothing and RFID holding. Virtual sums and averages
 * built from compound lists come last.
 */
using System;
using System.Collections.Generic;
using Torlafen.DataTypes;
using Torlafen.SharedObj;

namespace Torlafen.SrvTools
{
	/// <summary>
	/// Identity is the database id plus IDinDB; the serial number is a separate lookup key.
	/// </summary>
	public class DeviceCfg
	{
		/// <summary>
		/// Together with IDinDB this forms the identity used by Equals, GetHashCode and GetDBIDKey.
		/// </summary>
		public readonly DBInfo DatabaseInfo;
		public readonly int IDinDB;
		/// <summary>
		/// Returned by GetSNKey. It is not part of equality, and Clone copies it to the new object.
		/// </summary>
		public UInt64 SerialNumber;
		public bool IsActive;
		public DateTime? LastRecordTime;

		/// <summary>
		/// Active sensor configs keyed by sensor id, read by ProcessData. FlushSensorList replaces
		/// this set as a whole; it is never edited in place.
		/// </summary>
		protected Dictionary<Int32, SensorCfg> SensorCfgList;
		/// <summary>
		/// Staging set filled by AddSensor and SetSensorCCP; it becomes the active set at the next
		/// FlushSensorList.
		/// </summary>
		protected Dictionary<Int32, SensorCfg> BackSensorCfgList;
		/// <summary>
		/// Maps a virtual sensor's IDinDB to the ids of the sensors it combines; read by
		/// CalcVirtualSum and CalcVirtualAverage.
		/// </summary>
		protected Dictionary<Int32, List<Int32>> CompoundSensorCfgList;
		/// <summary>
		/// Staged compound lists built by AddCompoundSensor.
		/// </summary>
		protected Dictionary<Int32, List<Int32>> BackCompoundSensorCfgList;

		private DeviceType DevType;
		/// <summary>
		/// Moving-average queues for CalcGosafeFuelSwimer, one per parameter IDinDB, kept across
		/// records.
		/// </summary>
		private Dictionary<Int32, Queue<double>> MidQueuesList;
		/// <summary>
		/// Threshold averagers, one per parameter IDinDB, created on first use by the two
		/// CalcGosafeFuelSwimerWith methods.
		/// </summary>
		private Dictionary<Int32, GosafeSwimmer> GosafeSwimmerList;

		public bool IsPhoneActive = false;
		public string PhoneNr = "";
		/// <summary>
		/// Counts consecutive records whose ignition sensor read on. An off reading resets it to
		/// zero, and a record with no ignition value leaves it unchanged.
		/// </summary>
		protected Int32 IgnitionOnCount = 0;
		/// <summary>
		/// Counts consecutive off readings. CalcGosafeFuelSwimer may raise it from 1 to 2 so that
		/// its trim runs only once.
		/// </summary>
		protected Int32 IgnitionOffCount = 0;
		/// <summary>
		/// Mileage baseline for MileageCorrector, paired with BadMileageCount as the count of
		/// consecutive rejected jumps.
		/// </summary>
		protected double? LastMileage = null;
		/// <summary>
		/// Last accepted fuel usage value, used by ProcessData to reject sudden jumps.
		/// </summary>
		protected double? LastFuelUsage = null;
		protected int BadMileageCount = 0;

		/// <summary>
		/// Holding state for a Teltonika RFID reading. Started means a card was read with ignition
		/// off. ON means the ID is held while ignition is on, or within the keeping delay after it
		/// goes off.
		/// </summary>
		private enum ERFIDState : int
		{
			OFF = 0,
			Started = 1,
			ON = 2
		}
		private ERFIDState RFIDState = ERFIDState.OFF;
		/// <summary>
		/// Start of the ignition-off delay while in the ON state; DateTime.MinValue means no delay
		/// is running.
		/// </summary>
		private DateTime RFIDOffTime = DateTime.MinValue;

		#region Constructor (1)
		///-------------------------------------------------------------------------------
		 /// <summary>	Initializes a new instance of the DeviceCfg class. </summary>
		///
		/// <param name="databaseInfo">	Information describing the database. </param>
		/// <param name="idInDB">		Identifier in database. </param>
		/// <param name="serialNumber">	Serial number of device. </param>
		///-------------------------------------------------------------------------------
		public DeviceCfg(DeviceType deviceType, DBInfo databaseInfo, Int32 idInDB, UInt64 serialNumber)
		{
			// A new config starts inactive with empty active and staged sets; Clone marks its copy
			// active.
			DatabaseInfo = databaseInfo;
			IDinDB = idInDB;
			SerialNumber = serialNumber;
			IsActive = false;
			SensorCfgList = new Dictionary<int, SensorCfg>();
			BackSensorCfgList = new Dictionary<int, SensorCfg>();
			CompoundSensorCfgList = new Dictionary<int, List<int>>();
			BackCompoundSensorCfgList = new Dictionary<int, List<int>>();

			DevType = deviceType;
			MidQueuesList = new Dictionary<int, Queue<double>>();
			GosafeSwimmerList = new Dictionary<int, GosafeSwimmer>();
		}
		#endregion

		/// <summary>
		/// Two configs are equal when both the database id and the id in that database match; the
		/// serial number is ignored. Objects of another type, or null, are not equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			var dc = obj as DeviceCfg;
			if (dc != null && dc.DatabaseInfo.ID == DatabaseInfo.ID && dc.IDinDB == IDinDB)
				return true;
			return false;
		}

		public override int GetHashCode()
		{
			// XOR of the two ids gives equal configs equal hashes. For example, database 3 with id
			// 5 gives 6, and so do 6 with 0, so collisions can occur.
			return DatabaseInfo.ID ^ IDinDB;
		}

		public void FlushSensorList()
		{
			// Swaps in the staged sets wholesale and starts empty staging sets. Any sensor not
			// re-added before this call drops out of processing, while the smoothing queues and
			// swimmers are kept.
			SensorCfgList = BackSensorCfgList;
			BackSensorCfgList = new Dictionary<int, SensorCfg>();
			CompoundSensorCfgList = BackCompoundSensorCfgList;
			BackCompoundSensorCfgList = new Dictionary<int, List<int>>();
		}

		public void AddSensor(int idSensor, int globalTypeID)
		{
			try
			{
				// A second AddSensor for the same id before the next flush is ignored, which keeps
				// the first config and any settings already applied to it.
				if (BackSensorCfgList.ContainsKey(idSensor))
					return;

				SensorCfg sensor;
				// For a device type outside the switch below, the stored entry is this existing
				// active config, or null when there is none.
				if (!SensorCfgList.TryGetValue(idSensor, out sensor))
					sensor = null;
				switch (DevType)
				{
					case DeviceType.EyeTekOnline:
						sensor = new EOnSensorCfg((SensorTypes)globalTypeID, idSensor);
						break;
					case DeviceType.EyeTekOffline:
						sensor = new EOffSensorCfg((SensorTypes)globalTypeID, idSensor);
						break;
					case DeviceType.RPK:
						sensor = new RPKSensorCfg((SensorTypes)globalTypeID, idSensor);
						break;
					case DeviceType.Gosafe:
						sensor = new GosafeSensorCfg((SensorTypes)globalTypeID, idSensor);
						break;
					case DeviceType.Stepp:
						sensor = new SteppSensorCfg((SensorTypes)globalTypeID, idSensor);
						break;
					case DeviceType.VT300:
						sensor = new VT3xxSensorCfg((SensorTypes)globalTypeID, idSensor);
						break;
					case DeviceType.SatDog:
						sensor = new SatDogSensorCfg((SensorTypes)globalTypeID, idSensor);
						break;
					case DeviceType.GosafePersonal:
						sensor = new GosafePerSensorCfg((SensorTypes)globalTypeID, idSensor);
						break;
					case DeviceType.Teltonika:
						sensor = new TeltonikaSensorCfg((SensorTypes)globalTypeID, idSensor);
						break;
					case DeviceType.G626:
						sensor = new G626SensorCfg((SensorTypes)globalTypeID, idSensor);
						break;
					case DeviceType.GosafeTK:
						sensor = new GosafeTKSensorCfg((SensorTypes)globalTypeID, idSensor);
						break;
				}
				// Exceptions from construction or Add are swallowed silently, so a failed sensor
				// is simply absent from the staged set.
				BackSensorCfgList.Add(idSensor, sensor);
			}
			catch
			{
			}
		}

		public void SetSensorCCP(int idSensor, string xmlConnection, string xmlCalibration,string xmlParams, int idParameter, int paramTypeID)
		{
			try
			{
				// Must follow AddSensor for this id in the same staging round. A missing id throws
				// KeyNotFoundException, which is logged and leaves nothing applied. A failure in a
				// later step leaves the earlier steps applied.
				var sensor = BackSensorCfgList[idSensor];
				sensor.SetConectedParameterInfo(idParameter, (ParamTypes)paramTypeID);
				sensor.SetConnectionFromXML(xmlConnection);
				sensor.SetCalibrationFromXML(xmlCalibration);
				sensor.SetParamsFromXML(xmlParams);
			}
			catch (Exception e)
			{
				LogMgr.Log(LogMgr.LogLevel.Information, e);
			}
		}

		public void AddCompoundSensor(Int32 idSensor, Int32 idPrimarySensor)
		{
			// A primary id of zero is treated as no link.
			if (idPrimarySensor == 0)
				return;
			try
			{
				List<Int32> impulses;
				if (!BackCompoundSensorCfgList.TryGetValue(idSensor, out impulses))
				{
					impulses = new List<Int32>();
					BackCompoundSensorCfgList.Add(idSensor, impulses);
				}
				// The same primary id may be added more than once, and then it counts more than
				// once in sums and averages.
				impulses.Add(idPrimarySensor);
			}
			catch
			{
			}
		}

		public Int32 GetConnectedSensorsCount()
		{
			// Counts active sensors only; staged ones are not counted until flushed.
			return SensorCfgList.Count;
		}

		public UInt64 GetSNKey()
		{
			return SerialNumber;
		}
		public ByDBID GetDBIDKey()
		{
			return new ByDBID(DatabaseInfo.ID, IDinDB);
		}
		public ParamDataPacket ProcessData(object sourceRecord)
		{
			// Returns null for a null record. Otherwise the packet may hold no values if no sensor
			// applies.
			if (sourceRecord == null)
				return null;
			
			//Config parameters data
			int idConnParam;
			ParamTypes connParamType;
			
			//packet for all processed Params
			var packet = GetParamDataPacket(sourceRecord);
			
			//accumulator for ignition state
			bool? lIgnition = null;
			SensorCfg scfg;
			ParamData pd;
			double d;
			UInt64? sourceData;
				
			//primary sensors
			foreach (var sckey in SensorCfgList)
			{
				scfg = sckey.Value;
				// First pass covers sensor types below 1000 except RFID. In every pass, a sensor
				// with no connected parameter id is skipped.
				if ((int) scfg.SType >= 1000 || scfg.SType == SensorTypes.ST_RFID)
					continue;
				scfg.GetConectedParameterInfo(out idConnParam, out connParamType);
				if (idConnParam == 0)
					continue;
				pd = ProcessSensor(scfg, sourceRecord);
				if (pd != null)
				{
					// If several ignition sensors exist, the last one in dictionary order sets
					// this record's ignition state.
					if (scfg.SType == SensorTypes.ST_IGNITION)
						lIgnition = ((BoolParamData)pd).Value;
					if (pd.GetParamType() == ParamTypes.PT_FUEL_USAGE)
					{
						d = (double)pd.GetValue();
						// Fuel usage below 1 is left out of the packet and does not change
						// LastFuelUsage.
						if (d < 1)
							continue;
						if (LastFuelUsage.HasValue)
						{
							// A rise of more than twice the last accepted value keeps the last
							// value and is not accepted. For example, with a last value of 10, a
							// reading of 35 rises by 25 > 20 and is held, while 25 rises by 15 and
							// becomes the new baseline.
							if (d > LastFuelUsage.Value && ((d - LastFuelUsage.Value) > 2*LastFuelUsage.Value))
								pd.UseLastValue = true;
							else
								LastFuelUsage = d;
						}
						else
							LastFuelUsage = d;
					}
					// A voltage outside the sensor's output range keeps the previous value.
					if(scfg.SType==SensorTypes.ST_VOLTAGE)
						if ((double)pd.GetValue() > scfg.MaxOutputValue || (double)pd.GetValue() < scfg.MinOutputValue)
							pd.UseLastValue = true;
					packet.SDList.Add(pd);
				}
			}
			//Charge ignition count
			if (lIgnition != null)
			{
				// Updating the counters before the second pass lets the fuel and RFID logic see
				// this record's ignition state.
				if (lIgnition.Value)
				{
					IgnitionOnCount++;
					IgnitionOffCount = 0;
				}
				else
				{
					IgnitionOnCount = 0;
					IgnitionOffCount++;
				}
			}

			//secondary sensors (sensor source calc)
			foreach (var sckey in SensorCfgList)
			{
				// Second pass covers types 1000 to 1999 and RFID, which also return the raw source
				// reading.
				scfg = sckey.Value;
				//skip virtual sensors
				if (((int)scfg.SType >= 2000 || (int)scfg.SType < 1000) && scfg.SType != SensorTypes.ST_RFID)
					continue;
				scfg.GetConectedParameterInfo(out idConnParam, out connParamType);
				if (idConnParam == 0)
					continue;
				
				pd = ProcessSensorWithSourceOut(scfg, sourceRecord, out sourceData);
				if (pd != null)
					packet.SDList.Add(pd);
				else
					continue;
				// Types 1001 and 1002 are forced to zero while IgnitionOnCount is zero, that is
				// after an off reading or before any on reading.
				if ((int)scfg.SType == 1001)
				{
					if (IgnitionOnCount == 0)
						((FloatParamData)pd).Value = 0;
				}
				else if ((int)scfg.SType == 1002)
				{
					if (IgnitionOnCount == 0)
						((FloatParamData)pd).Value = 0;
				}
				else if ((DevType == DeviceType.Gosafe || DevType == DeviceType.Teltonika) && (int)scfg.SType == 1000)
				{
					// For fuel level on Gosafe and Teltonika, a MinSourceValue other than -1
					// selects the lower-threshold averager. Otherwise a MaxSourceValue other than
					// -1 selects the upper one, and failing both the plain moving average is used.
					// The threshold paths need sourceData to have a value.
					if (scfg.MinSourceValue != -1)
					{
						CalcGosafeFuelSwimerWithMinSValue((FloatParamData)pd, packet.Time, sourceData.Value, scfg.MinSourceValue, scfg.MeasureCntToAvg, IgnitionOnCount > 0);
					}
					else if (scfg.MaxSourceValue != -1)
					{
						CalcGosafeFuelSwimerWithMaxSValue((FloatParamData)pd, packet.Time, sourceData.Value, scfg.MaxSourceValue, scfg.MeasureCntToAvg, IgnitionOnCount > 0);
					}
					else
						CalcGosafeFuelSwimer((FloatParamData)pd, scfg.MeasureCntToAvg);
				}
				else
				{
					// Other sensors keep the last value while ignition is off and for the first
					// three records after it turns on.
					if (IgnitionOnCount < 4)
						pd.UseLastValue = true;
					if (scfg.SType == SensorTypes.ST_RFID)
					{
						// RFID clears that hold. After that, only the state machine below holds
						// the value, and it runs only for Teltonika with a nonzero keeping delay.
						pd.UseLastValue = false;
						if (DevType == DeviceType.Teltonika && scfg.KeepingDelayPeriod != TimeSpan.Zero)
						{
							// In the ON state with ignition off, the first such record starts the
							// delay, and a record later than the delay drops back to OFF. For
							// example, with a 5-minute delay, going off at 10:00 and a record at
							// 10:06 ends the hold.
							if (RFIDState == ERFIDState.ON && IgnitionOffCount > 0)
							{
								if (RFIDOffTime == DateTime.MinValue)
									RFIDOffTime = packet.Time;
								else if (packet.Time - RFIDOffTime > scfg.KeepingDelayPeriod)
								{
									RFIDOffTime = DateTime.MinValue;
									RFIDState = ERFIDState.OFF;
								}
							}
							// Ignition on with a card read, or ignition on after a Started read,
							// holds the ID and cancels any pending delay.
							if (IgnitionOnCount > 0 && ((long)pd.GetValue() > 0 || RFIDState == ERFIDState.Started))
							{
								RFIDState = ERFIDState.ON;
								RFIDOffTime = DateTime.MinValue;
							}
							// A card read with ignition off in the OFF state arms Started, which
							// the next ignition-on record promotes to ON.
							if (RFIDState == ERFIDState.OFF && IgnitionOffCount > 0 && (long)pd.GetValue() > 0)
								RFIDState = ERFIDState.Started;

							// While Started or ON, a zero reading keeps the last known ID.
							if ((long)pd.GetValue() == 0 && (RFIDState == ERFIDState.Started || RFIDState == ERFIDState.ON))
								pd.UseLastValue = true;
						}
					}
				}
			}

			//virtual sensors
			foreach (var sckey in SensorCfgList)
			{
				scfg = sckey.Value;
				// Third pass computes only the two virtual types; other types from 2000 up produce
				// nothing.
				if ((int)scfg.SType < 2000)
					continue;
				scfg.GetConectedParameterInfo(out idConnParam, out connParamType);
				if (idConnParam == 0)
					continue;
				switch (scfg.SType)
				{
					case SensorTypes.ST_V_DIGITAL_SUM:
						pd = CalcVirtualSum(scfg, sourceRecord, idConnParam, connParamType);
						break;
					case SensorTypes.ST_V_AVERAGE:
						pd = CalcVirtualAverage(scfg, sourceRecord, idConnParam, connParamType);
						break;
					default:
						continue;
				}
				if (pd != null)
					packet.SDList.Add(pd);
			}

			return packet;
		}

		private ParamDataPacket GetParamDataPacket(object sourceRecord)
		{
			// The packet time comes from the record's RTCDate. The record must be of the class
			// that matches DevType or the cast throws, and an unlisted type returns null.
			switch (DevType)
			{
				case DeviceType.EyeTekOnline:
					return new ParamDataPacket(((SharedObj.EyeTekOnline.EyeTekOnlineRecord)sourceRecord).RTCDate.Value);
				case DeviceType.EyeTekOffline:
					return new ParamDataPacket(((SharedObj.EyeTekOffline.EyeTekOfflineRecord)sourceRecord).RTCDate);
				case DeviceType.RPK:
					return new ParamDataPacket(((SharedObj.RPK.RPKRecord)sourceRecord).RTCDate);
				case DeviceType.Gosafe:
					return new ParamDataPacket(((SharedObj.Gosafe.GosafeRecord)sourceRecord).RTCDate);
				case DeviceType.Stepp:
					return new ParamDataPacket(((SharedObj.Stepp.SteppRecord)sourceRecord).RTCDate);
				case DeviceType.VT300:
					return new ParamDataPacket(((SharedObj.VT300.VT300Location)sourceRecord).RTCDate);
				case DeviceType.SatDog:
					return new ParamDataPacket(((SharedObj.SatDog.SatDogRecord)sourceRecord).RTCDate);
				case DeviceType.GosafePersonal:
					return new ParamDataPacket(((SharedObj.GosafePersonal.GosafePerRecord)sourceRecord).RTCDate);
				case DeviceType.Teltonika:
					return new ParamDataPacket(((SharedObj.Teltonica.TelRecord)sourceRecord).RTCDate);
				case DeviceType.G626:
					return new ParamDataPacket(((SharedObj.G626.G626Record)sourceRecord).RTCDate);
				case DeviceType.GosafeTK:
					return new ParamDataPacket(((SharedObj.GosafeTK.GosafeTKRecord)sourceRecord).RTCDate);
				default:
					return null;
			}
		}

		private ParamData ProcessSensor(SensorCfg scfg, object sourceRecord)
		{
			return scfg.ProcessSensor(sourceRecord);
		}

		private ParamData ProcessSensorWithSourceOut(SensorCfg scfg, object sourceRecord, out UInt64? sourceData)
		{
			return scfg.ProcessSensorWithSourceOut(sourceRecord, out sourceData);
		}

		private ParamData CalcVirtualSum(SensorCfg scfg, object sourceRecord, int connParamId, ParamTypes connParamType)
		{
			SensorCfg scsFrom;
			List<int> scIDs;
			// Components are looked up in the active set and processed again from the same record;
			// their values are not taken from the packet.
			if (!CompoundSensorCfgList.TryGetValue(scfg.IDinDB, out scIDs))
				return null;
			if (scIDs.Count <= 0)
				return null;
			try
			{
				double sum = 0;
				int cnt = 0;
				// Missing component ids are skipped, so with none found the sum is 0. For example,
				// components reading 12 and 14 give 26.
				foreach (var scID in scIDs)
				{
					if (!SensorCfgList.TryGetValue(scID, out scsFrom))
						continue;
					var pd = ProcessSensor(scsFrom, sourceRecord);
					sum += (double)pd.GetValue();
					cnt++;
				}
				var pdOut = ParamData.CreateParam(connParamType, false, sum);
				pdOut.IDinDB = connParamId;
				return pdOut;
			}
			catch
			{
				// Any failure, such as a null or non-double component value, gives no value for
				// the whole virtual sensor.
				return null;
			}
		}

		private ParamData CalcVirtualAverage(SensorCfg scfg, object sourceRecord, int connParamId, ParamTypes connParamType)
		{
			SensorCfg scsFrom;
			List<int> scIDs;
			if (!CompoundSensorCfgList.TryGetValue(scfg.IDinDB, out scIDs))
				return null;
			if (scIDs.Count <= 0)
				return null;
			try
			{
				double avg = 0;
				int cnt = 0;
				foreach (var scID in scIDs)
				{
					if (!SensorCfgList.TryGetValue(scID, out scsFrom))
						continue;
					var pd = ProcessSensor(scsFrom, sourceRecord);
					avg += (double)pd.GetValue();
					cnt++;
				}
				// Unlike the sum, finding no component gives no value. For example, 12 and 14
				// average to 13.
				if (cnt <= 0)
					return null;
				avg /= cnt;
				var pdOut = ParamData.CreateParam(connParamType, false, avg);
				pdOut.IDinDB = connParamId;
				return pdOut;
			}
			catch
			{
				return null;
			}
		}

		private void MileageCorrector(ParamData pd)
		{
			try
			{
				// Applies to Gosafe only. The first value becomes the baseline, and a jump of more
				// than 50 either way is replaced by the baseline for up to four records in a row.
				// For example, with a baseline of 1000, a reading of 1080 is set to 1000, and the
				// fifth consecutive jump is accepted as the new baseline.
				var flpd = (FloatParamData)pd;
				if (DevType == DeviceType.Gosafe)
				{
					if (LastMileage == null)
					{
						LastMileage = flpd.Value;
						return;
					}
					var delta = flpd.Value - LastMileage.Value;
					if (Math.Abs(delta) > 50 && BadMileageCount < 4)
					{
						flpd.Value = LastMileage.Value;
						BadMileageCount++;
					}
					else
					{
						LastMileage = flpd.Value;
						BadMileageCount = 0;
					}
				}
			}
			catch
			{
			}
		}

		private void CalcGosafeFuelSwimer(FloatParamData pd, int gosMidCount)
		{
			// A window size of zero leaves the value untouched.
			if (gosMidCount == 0)
				return;
			Queue<double> dq;
			if (!MidQueuesList.TryGetValue(pd.IDinDB, out dq))
			{
				dq = new Queue<double>();
				MidQueuesList.Add(pd.IDinDB, dq);
			}

			//post ignition action
			if (IgnitionOffCount == 1)
			{
				// On the first off record, drops the newest queued value and raises
				// IgnitionOffCount, so this runs once per off period and only for the first sensor
				// that reaches here in that record.
				var arr = dq.ToArray();
				dq.Clear();
				for (int i = 0; i < arr.Length - 1; i++)
					dq.Enqueue(arr[i]);
				IgnitionOffCount++;
			}

			// Nothing is queued while ignition is off or during its first two on records; the last
			// value is kept instead.
			if (IgnitionOnCount <= 2)
			{
				pd.UseLastValue = true;
				return;
			}

			dq.Enqueue(pd.Value);
			if (dq.Count > gosMidCount)
				dq.Dequeue();

			// The last value is kept until the window of gosMidCount values is full. For example,
			// with a window of 3 and a queue of 10, 12, 30, the output is 11.
			if (dq.Count < gosMidCount)
			{
				pd.UseLastValue = true;
				return;
			}

			pd.Value = GetQueueMidium(dq);
		}

		/// <summary>
		/// Averages all but the newest item; e.g. 4, 6, 8, 20 gives (4+6+8)/3 = 6. With fewer than
		/// two items it returns the newest item, or zero for an empty queue.
		/// </summary>
		private double GetQueueMidium(Queue<double> queue)
		{
			var cnt = 0;
			var sum = 0d;
			var val = 0d;
			foreach (var d in queue)
			{
				val = d;
				if (cnt < queue.Count - 1)
					sum += val;
				else
					break;
				cnt++;
			}
			if (cnt == 0)
				return val;
			return sum / cnt;
		}

		/// <summary>
		/// One accepted sample: its record time, raw source reading and converted value.
		/// </summary>
		class FuelValueForSwimmer
		{
			public readonly DateTime Time;
			public readonly UInt64 SourceValue;
			public readonly double Value;

			public FuelValueForSwimmer(DateTime time, UInt64 sourceValue, double value)
			{
				Time = time;
				SourceValue = sourceValue;
				Value = value;
			}
		}

		/// <summary>
		/// Averages fuel samples over a delayed window and drops samples taken around moments when
		/// the raw reading crosses a threshold. Only one of MinValue and MaxValue is active; the
		/// caller sets the other to -1.
		/// </summary>
		class GosafeSwimmer
		{
			public long MaxValue = 0;
			public long MinValue = 0;
			/// <summary>
			/// At most 25 samples are kept, and the oldest is dropped first.
			/// </summary>
			private static int MaxValuesInQueue = 25;
			/// <summary>
			/// Both windows are 80 seconds, so the ignition state does not change the timing.
			/// </summary>
			private  static TimeSpan AveragingTimeIgnOn = TimeSpan.FromSeconds(80);
			private static TimeSpan AveragingTimeIgnOff = TimeSpan.FromSeconds(80);

			private Queue<FuelValueForSwimmer> ValuesQueue = new Queue<FuelValueForSwimmer>();
			private DateTime LastMinMaxValue = DateTime.MinValue;
			private DateTime LastQueueElemTime = DateTime.MinValue;
			private TimeSpan AveragingTime = AveragingTimeIgnOn;
			private int MinValuesToAvg = 6;
			private int MaxValuesToAvg = 16;

			/// <summary>
			/// A count of 0 becomes 1. The minimum needed equals the count up to 6, and is 6 beyond
			/// that. For example, 4 needs 4 of 4, and 10 needs 6 of up to 10.
			/// </summary>
			public GosafeSwimmer(long minValue, long maxValue, int valuesToAvgCnt)
			{
				MinValue = minValue;
				MaxValue = maxValue;
				if (valuesToAvgCnt == 0)
					MaxValuesToAvg = 1;
				else
					MaxValuesToAvg = valuesToAvgCnt;
				if (MaxValuesToAvg <= 6)
					MinValuesToAvg = MaxValuesToAvg;
			}

			public void CalcWithMinValue(FloatParamData floatParamData, DateTime time, UInt64 sourceData, bool ignition)
			{
				// Ignition off forces the reading below MinValue, so every off record is treated
				// as a threshold event.
				if (ignition)
					AveragingTime = AveragingTimeIgnOn;
				else
				{
					AveragingTime = AveragingTimeIgnOff;
					sourceData = (UInt64)(MinValue - 1);
				}
				// Readings at or above MinValue are samples; lower ones are events that purge
				// recent samples.
				if ((long)sourceData >= MinValue)
					AddToQueue(floatParamData, time, sourceData);
				else
					RemoveFromQueue(time);
				if (ValuesQueue.Count > MaxValuesInQueue)
					ValuesQueue.Dequeue();
				CalcAveragedValue(time, floatParamData);
			}

			/// <summary>
			/// Mirrors CalcWithMinValue with the test reversed: readings at or below MaxValue are
			/// samples, and ignition off forces a reading above it.
			/// </summary>
			public void CalcWithMaxValue(FloatParamData floatParamData, DateTime time, ulong sourceData, bool ignition)
			{
				if (ignition)
					AveragingTime = AveragingTimeIgnOn;
				else
				{
					AveragingTime = AveragingTimeIgnOff;
					sourceData = (UInt64)(MaxValue + 1);
				}
				if ((long)sourceData <= MaxValue)
					AddToQueue(floatParamData, time, sourceData);
				else
					RemoveFromQueue(time);
				if (ValuesQueue.Count > MaxValuesInQueue)
					ValuesQueue.Dequeue();
				CalcAveragedValue(time, floatParamData);
			}

			private void AddToQueue(FloatParamData floatParamData, DateTime time, UInt64 sourceData)
			{
				// After an event, samples are dropped until more than 80 seconds have passed since
				// it. The first later sample clears the event marker.
				if (LastMinMaxValue == DateTime.MinValue)
				{
					LastQueueElemTime = time;
					ValuesQueue.Enqueue(new FuelValueForSwimmer(time, sourceData, floatParamData.Value));
				}
				else
				{
					if (time - LastMinMaxValue > AveragingTimeIgnOn)
					{
						LastQueueElemTime = time;
						ValuesQueue.Enqueue(new FuelValueForSwimmer(time, sourceData, floatParamData.Value));
						LastMinMaxValue = DateTime.MinValue;
					}
				}
			}

			/// <summary>
			/// Records the event time. If the newest sample lies within AveragingTime before it,
			/// the queue is rebuilt keeping only older samples, so values taken just before the
			/// event are discarded.
			/// </summary>
			private void RemoveFromQueue(DateTime time)
			{
				LastMinMaxValue = time;
				if (ValuesQueue.Count <= 0)
					return;
				if (time - LastQueueElemTime > AveragingTime)
					return;
				var arr = ValuesQueue.ToArray();
				ValuesQueue.Clear();
				LastQueueElemTime = DateTime.MinValue;
				foreach (var item in arr)
				{
					if (time - item.Time > AveragingTime)
					{
						LastQueueElemTime = item.Time;
						ValuesQueue.Enqueue(item);
					}
				}
			}

			/// <summary>
			/// Walks from newest to oldest, using only samples older than AveragingTime at this
			/// record's time, up to MaxValuesToAvg. The output therefore lags by more than 80
			/// seconds. With fewer than MinValuesToAvg eligible samples, the last value is kept.
			/// </summary>
			private void CalcAveragedValue(DateTime time, FloatParamData floatParamData)
			{
				var arr = ValuesQueue.ToArray();
				double cnt = 0;
				double sum = 0;
				for (int i = arr.Length - 1; i >= 0; i--)
				{
					if (cnt >= MaxValuesToAvg) 
						break;

					var item = arr[i];
					if (time - item.Time > AveragingTime)
					{
						sum += item.Value;
						cnt++;
					}
				}
				if (cnt < MinValuesToAvg)
					floatParamData.UseLastValue = true;
				else
					floatParamData.Value = sum / cnt;
			}
		}

		private void CalcGosafeFuelSwimerWithMaxSValue(FloatParamData floatParamData, DateTime time, UInt64 sourceData, long maxSValue, int valuesToAvgCnt, bool ignition)
		{
			GosafeSwimmer swimmer;
			if (!GosafeSwimmerList.TryGetValue(floatParamData.IDinDB, out swimmer))
			{
				swimmer = new GosafeSwimmer(-1, maxSValue, valuesToAvgCnt);
				GosafeSwimmerList.Add(floatParamData.IDinDB, swimmer);
			}
			// The swimmer persists per parameter. Thresholds are refreshed on every call, but
			// valuesToAvgCnt applies only when the swimmer is first created.
			swimmer.MaxValue = maxSValue;
			swimmer.MinValue = -1;
			swimmer.CalcWithMaxValue(floatParamData, time, sourceData, ignition);
		}

		private void CalcGosafeFuelSwimerWithMinSValue(FloatParamData floatParamData, DateTime time, UInt64 sourceData, long minSValue, int valuesToAvgCnt, bool ignition)
		{
			GosafeSwimmer swimmer;
			if (!GosafeSwimmerList.TryGetValue(floatParamData.IDinDB, out swimmer))
			{
				swimmer = new GosafeSwimmer(minSValue, -1, valuesToAvgCnt);
				GosafeSwimmerList.Add(floatParamData.IDinDB, swimmer);
			}
			// Same as the max variant, with the roles of the two thresholds swapped.
			swimmer.MaxValue = -1;
			swimmer.MinValue = minSValue;
			swimmer.CalcWithMinValue(floatParamData, time, sourceData, ignition);
		}

		public DeviceCfg Clone()
		{
			// The copy is active and shares the four sensor dictionaries by reference; they are
			// not copied. Its counters, mileage and fuel baselines, RFID state and smoothing
			// queues start fresh.
			var clone = new DeviceCfg(DevType, DatabaseInfo, IDinDB, SerialNumber);
			clone.IsActive = true;
			clone.SensorCfgList = SensorCfgList;
			clone.BackSensorCfgList = BackSensorCfgList;
			clone.CompoundSensorCfgList = CompoundSensorCfgList;
			clone.BackCompoundSensorCfgList = BackCompoundSensorCfgList;
			return clone;
		}
	}
}
