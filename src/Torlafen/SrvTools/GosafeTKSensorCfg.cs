/*
 * Turns one GosafeTK device record into a single sensor reading, chosen by the sensor type and a
 * 1-based input index taken from the sensor's XML configuration. ProcessSensorWithSourceOut casts
 * the record and picks the matching field by SType. It applies input negation to binary values or
 * calibration to analog ones, then wraps the result with ParamData.CreateParam. Binary sensors
 * then pass through a hold step that keeps a reading true for BinaryKeepingPeriod after it drops,
 * using BinaryKeepingTime as state carried between calls. An absent field yields null, and an
 * exception inside the try block is logged and also yields null.
 */
using System;
using Torlafen.DataTypes;
using System.Xml;
using Torlafen.SharedObj.GosafeTK;

namespace Torlafen.SrvTools
{
    public class GosafeTKSensorCfg : SensorCfg
    {
        /// <summary>
        /// 1-based input number whose meaning depends on SType: a digital input, RS line,
        /// status-flag bit, analog, RFID or counter slot.
        /// </summary>
        public int InIndex;

        public GosafeTKSensorCfg(SensorTypes sType, int idInDB)
            : base(sType, idInDB)
        {
            // -1 marks that no devInIndex attribute has been read yet.
            InIndex = -1;
        }

        public override ParamData ProcessSensor(object record)
        {
            ulong? sdata;
            // The raw source value is dropped here; callers that need it use
            // ProcessSensorWithSourceOut directly.
            return ProcessSensorWithSourceOut(record, out sdata);
        }

        public override ParamData ProcessSensorWithSourceOut(object record, out ulong? sdata)
        {
            // sdata stays null except for analog-family sensors whose reading passes the 65535
            // check.
            sdata = null;
            // The cast sits before the try block, so a record of another type throws
            // InvalidCastException to the caller instead of being logged.
            GosafeTKRecord grecord = (GosafeTKRecord)record;
            ParamData param = null;
            object val;
            // bin outlives the switch because the hold step below reads the already negated binary
            // value.
            bool bin = false;
            try
            {
                switch (SType)
                {
                    case SensorTypes.Virt:
                        // Virtual sensors always read the first digital input and ignore InIndex.
                        if (grecord.Ins[0] != null)
                        {
                            bin = grecord.Ins[0].Value;
                            bin ^= InNegation;
                            param = ParamData.CreateParam(PTypeConnectedParameter, OutNegation, bin);
                        }
                        break;
                    case SensorTypes.Bin:
                    case SensorTypes.Valve:
                        // InIndex 1 to 16 maps to Ins[0] to Ins[15].
                        if (InIndex <= 16)							// DI
                        {
                            if (grecord.Ins[InIndex - 1] != null)
                            {
                                bin = grecord.Ins[InIndex - 1].Value;
                                bin ^= InNegation;
                                param = ParamData.CreateParam(PTypeConnectedParameter, OutNegation, bin);
                            }
                        }
                        else if (InIndex <= 20)						// RS
                        {
                            // InIndex 17 to 20 maps to RS[0] to RS[3], so InIndex 18 reads RS[1].
                            if (grecord.RS[InIndex - 17] != null)
                            {
                                bin = grecord.RS[InIndex - 17].Value;
                                bin ^= InNegation;
                                param = ParamData.CreateParam(PTypeConnectedParameter, OutNegation, bin);
                            }
                        }
                        else										// SFlgs
                        {
                            // From 21 up, InIndex selects a StatusFlags bit: InIndex 23 gives mask
                            // 1 << 2 = 4.
                            int mask = 1 << (InIndex - 21);
                            bin = ((grecord.StatusFlags.Value & mask) != 0 ? true : false);
                            bin ^= InNegation;
                            param = ParamData.CreateParam(PTypeConnectedParameter, OutNegation, bin);
                        }
                        break;
                    case SensorTypes.GPS:
                        if (grecord.Latitude != null && grecord.Longitude != null)
                        {
                            // Both coordinates must be present, or no parameter is produced.
                            param = ParamData.CreateParam(PTypeConnectedParameter, OutNegation, (double)grecord.Latitude.Value, (double)grecord.Longitude.Value);
                        }
                        break;
                    case SensorTypes.Speedmeter:
                        if (grecord.MaxSpeed != null)
                        {
                            // Speedmeter reports MaxSpeed, while GPSSpeed and Tachograph below
                            // report CurrentSpeed.
                            val = (double)grecord.MaxSpeed.Value;
                            param = ParamData.CreateParam(PTypeConnectedParameter, OutNegation, val);
                        }
                        break;
                    case SensorTypes.GPSSpeed:
                    case SensorTypes.Tachograph:
                        if (grecord.CurrentSpeed != null)
                        {
                            val = (double)grecord.CurrentSpeed.Value;
                            param = ParamData.CreateParam(PTypeConnectedParameter, OutNegation, val);
                        }
                        break;
                    case SensorTypes.Odometer:
                        if (grecord.Distance != null)
                        {
                            val = (double)grecord.Distance.Value;
                            param = ParamData.CreateParam(PTypeConnectedParameter, OutNegation, val);
                        }
                        break;
                    case SensorTypes.Course:
                        if (grecord.Direction != null)
                        {
                            val = (double)grecord.Direction.Value;
                            param = ParamData.CreateParam(PTypeConnectedParameter, OutNegation, val);
                        }
                        break;
                    case SensorTypes.Anl:
                    case SensorTypes.Temperature:
                    case SensorTypes.Humidity:
                    case SensorTypes.FuelTransmitter:
                    case SensorTypes.LevelMeter:
                    case SensorTypes.Weigher:
                    case SensorTypes.Pressure:
                    case SensorTypes.Barometer:
                    case SensorTypes.Percentage:
                    case SensorTypes.Flowmeter:
                    case SensorTypes.Voltage:
                        if (grecord.Analogs[InIndex - 1] != null)
                        {
                            // 65535 means invalid reading
                            if (grecord.Analogs[InIndex - 1].Value == 65535) return null;
                            // sdata carries the uncalibrated reading out even when calibration
                            // maps it to another value.
                            uint raw;
                            raw = grecord.Analogs[InIndex - 1].Value;
                            sdata = raw;
                            
                            // Without a calibration the raw count is used as is; a null from
                            // GetValue produces no parameter.
                            if (Calibration != null)
                                val = Calibration.GetValue(raw);
                            else
                                val = (double)raw;
                            if (val != null)
                            {
                                param = ParamData.CreateParam(PTypeConnectedParameter, OutNegation, val);
                            }
                        }
                        break;
                    case SensorTypes.Driver:
                        // Driver identity comes from the RFID slot chosen by the 1-based InIndex.
                        if (grecord.RFID[InIndex - 1] != null)
                        {
                            long driverID;
                            driverID = grecord.RFID[InIndex - 1].Value;
                            val = driverID;
                            param = ParamData.CreateParam(PTypeConnectedParameter, OutNegation, val);
                        }
                        break;
                    case SensorTypes.Counter:
                    case SensorTypes.AdbBlue:
                        // Counter and AdbBlue both read the 1-based counter slot.
                        if (grecord.Counters[InIndex - 1] != null)
                        {
                            long counter;
                            counter = grecord.Counters[InIndex - 1].Value;
                            val = counter;
                            param = ParamData.CreateParam(PTypeConnectedParameter, OutNegation, val);
                        }
                        break;
                    case SensorTypes.SatelitesCount:
                        if (grecord.SatelitesCount != null)
                        {
                            long counter;
                            counter = grecord.SatelitesCount.Value;
                            val = counter;
                            param = ParamData.CreateParam(PTypeConnectedParameter, OutNegation, val);
                        }
                        break;
                    case SensorTypes.GSMSignal:
                        if (grecord.GSMLevel != null)
                        {
                            long counter;
                            counter = grecord.GSMLevel.Value;
                            val = counter;
                            param = ParamData.CreateParam(PTypeConnectedParameter, OutNegation, val);
                        }
                        break;
                    // BinFuel and LLS produce no parameter here, so the method returns null for
                    // them.
                    case SensorTypes.BinFuel:
                        break;
                    case SensorTypes.LLS:
                        break;
                }
                // post process
                if (param != null)
                {
                    switch (SType)
                    {
                        case SensorTypes.Bin:
                        case SensorTypes.Virt:
                        case SensorTypes.Valve:
                            // A zero period disables the hold. Otherwise a true reading clears the
                            // hold timer, and a false reading is turned back into true until the
                            // period has run out since the first false record.
                            if (BinaryKeepingPeriod != TimeSpan.Zero)
                            {
                                if (bin == true)// reset keeping tmr
                                {
                                    BinaryKeepingTime = DateTime.MinValue;
                                }
                                else
                                {
                                    // The first false record after a true one stamps the hold
                                    // start with that record's RTCDate.
                                    if (BinaryKeepingTime == DateTime.MinValue)
                                        BinaryKeepingTime = grecord.RTCDate;
                                    // With a 30 s period and the first false at 10:00:05, a false
                                    // record at 10:00:20 (15 s) is reported true, and one at
                                    // 10:00:40 (35 s) stays false.
                                    if (grecord.RTCDate - BinaryKeepingTime < BinaryKeepingPeriod)// still within
                                    {
                                        // The forced value is a plain true, but OutNegation is
                                        // still passed to CreateParam as for any other reading.
                                        param = ParamData.CreateParam(PTypeConnectedParameter, OutNegation, true);
                                    }
                                }
                            }
                            break;
                    }
                    // The database id is set after the hold step, so a forced true parameter
                    // carries it as well.
                    param.IDinDB = IDConnectedParameter;
                }
            }
            catch (Exception Err)
            {
                // Any failure in reading fields, including an InIndex outside a collection's
                // range, ends as a logged error and a null result.
                param = null;
                LogMgr.Log(LogMgr.LogLevel.Error, Err);
            }
            return param;
        }

        protected override void SetExternalSensor(XmlNode xn)
        {
            // A missing attribute leaves InIndex at its previous value. An unparsable one sets it
            // to 0, because int.TryParse writes 0 on failure.
            XmlAttribute devIndex = xn.Attributes["devInIndex"];
            if (devIndex != null)
                int.TryParse(devIndex.Value, out InIndex);
        }

    }
}
