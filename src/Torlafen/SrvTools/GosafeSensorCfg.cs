/*
 * Turns one GosafeRecord into at most one ParamData value for the configured sensor type.
 * Depending on the type, the value comes from alarm bits, GPS fields, analog channels, RFID slots,
 * frequency or the counter. ProcessSensor delegates to ProcessSensorWithSourceOut, which also
 * hands back the raw analog reading for analog sensors. For binary input types, a nonzero keeping
 * period holds the output true for a while after the input drops, using BinaryKeepingTime as state
 * carried between calls. InIndex is read from the devInIndex XML attribute in SetExternalSensor
 * and picks the input bit, analog channel or RFID slot.
 */
using System;
using Torlafen.SharedObj.Gosafe;
using System.Xml;


namespace Torlafen.SrvTools 
{
    public class GosafeSensorCfg : SensorCfg 
    {
        /// <summary>
        /// One-based input or channel number taken from configuration; it is -1 until set, which
        /// matches no input bit and makes the analog and RFID lookups use index -2.
        /// </summary>
        public int InIndex;

        /// <summary>
        /// Sensor type and database id go to the base; InIndex stays unconfigured until
        /// SetExternalSensor reads it.
        /// </summary>
        public GosafeSensorCfg( DataTypes.SensorTypes sType, int idInDB )
            : base(sType, idInDB)
        {
            InIndex = -1;
        }

        override public ParamData ProcessSensor(object record)
        {
            // The raw source value is discarded here; callers that need it call
            // ProcessSensorWithSourceOut directly.
            ulong? srcOut;
            return ProcessSensorWithSourceOut(record, out srcOut);
        }

        /// <summary>
        /// Returns null when the record lacks the field the sensor type needs, when the type has no
        /// handling here, or when any step throws, the exception being logged. sdata is filled only
        /// for the analog group, with the uncalibrated reading.
        /// </summary>
        override public ParamData ProcessSensorWithSourceOut(object record, out ulong? sdata)
        {
            // Cleared first so every early exit, including the ushort.MaxValue analog and the
            // catch path, leaves sdata null.
            sdata = null;
            // A record of another type throws InvalidCastException here, outside the try, so it
            // reaches the caller instead of being logged.
            GosafeRecord r = (GosafeRecord)record;
            ParamData pData = null;
            object value;
            // Declared outside the switch because the keeping-period step below reads the final,
            // already negated input state.
            bool bIn = false;
            try
            {
                switch (this.SType)
                {
                    case DataTypes.SensorTypes.ST_DEVICE_ON_TO:
                        if (r.Alarms != null)
                        {
                            // Tests a single alarm bit, and InNegation then flips the result: bit
                            // set with InNegation true gives false.
                            bIn = ((int)r.Alarms.Value & 2097152) != 0;                            
                            bIn = bIn ^ this.InNegation;
                            pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, bIn);
                        }
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_IN_TO:
                        if (r.Alarms != null)
                        {
                            // InIndex picks which alarm bit is the input; index 2 counts as active
                            // when its bit is clear, the others when their bit is set. Unknown
                            // indexes, including the unconfigured -1, give false before negation,
                            // so a negated unknown input reports true.
                            switch (this.InIndex)
                            {
                                case 1://"Reed" 
                                    bIn = ((int)r.Alarms.Value & 2097152) != 0;
                                    break;
                                case 2://"OpendoorBell" 
                                    bIn = ((int)r.Alarms.Value & 262144) == 0;
                                    break;
                                case 3://"Immobil-Gen" 
                                    bIn = ((int)r.Alarms.Value & 65536) != 0;
                                    break;
                                case 4://"Front-Prot" 
                                    bIn = ((int)r.Alarms.Value & 32) != 0;
                                    break;

                                case 5://"PTO"
                                    bIn = ((int)r.Alarms.Value & 64) != 0;
                                    break;
                                case 6://"Gyroscope"
                                    bIn = ((int)r.Alarms.Value & 128) != 0;
                                    break;
                                case 7://"Freigabe"
                                    bIn = ((int)r.Alarms.Value & 32768) != 0;
                                    break;
                                case 8://"Bremse"
                                    bIn = ((int)r.Alarms.Value & 2048) != 0;
                                    break;
                                case 9:     /// Проверка бита 5 в поле AnalogInfo  (in 9)
                                    // Input 9 is read from AnalogInfo instead of Alarms, and only
                                    // when analog data is present; otherwise it counts as
                                    // inactive.
                                    if (r.IsAnalogs && r.AnalogInfo != null)
                                    {
                                        bIn = (r.AnalogInfo & 32) > 0;
                                    }
                                    else
                                    {
                                        bIn = false;
                                    }
                                    break;
                                default:
                                    bIn = false;
                                    break;
                            }

                            bIn = bIn ^ this.InNegation;
                            pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, bIn);
                        }
                        break;
                    case DataTypes.SensorTypes.ST_GPS_POS:
                         // Non-analog records always pass; analog records need both coordinates
                         // below 360, so a value of 360 or more in either one drops the position.
                         if (!r.IsAnalogs || ((r.Latitude < 360) && (r.Longitude < 360)))
                         {
                             pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, (double)r.Latitude, (double)r.Longitude);
                         }
                        break;
                    case DataTypes.SensorTypes.ST_GPS_SPEED_KM_H:
                    case DataTypes.SensorTypes.ST_GPS_SPEED_N_M:
                    case DataTypes.SensorTypes.ST_GPS_SPEED_M_KM:
                        // All three speed units receive the same unconverted speed, and a null
                        // field yields no parameter rather than zero.
                        if (r.Speed != null)
                        {
                            value = (double)r.Speed;
                            pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, value);
                        }
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_DISTANCE:
                        if (r.Distance != null)
                        {
                            value = (double)r.Distance;
                            pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, value);
                        }
                        break;
                    case DataTypes.SensorTypes.ST_GPS_DIRECTION:
                        if (r.Direction != null)
                        {
                            value = (double)r.Direction;
                            pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, value);
                        }
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_FUEL:
                    case DataTypes.SensorTypes.ST_DEVICE_TC_HOUR:
                    case DataTypes.SensorTypes.ST_DEVICE_TC_MIN:
                    case DataTypes.SensorTypes.ST_DEVICE_TC_SEC:
                    case DataTypes.SensorTypes.ST_DEVICE_RPM:
                    case DataTypes.SensorTypes.ST_DEVICE_ENGINE_HOUR:
                    case DataTypes.SensorTypes.ST_DEVICE_PEDALS_POSITION:
                    case DataTypes.SensorTypes.ST_DEVICE_FUEL_FREQUENCY:
                    case DataTypes.SensorTypes.ST_DEVICE_TEMPERATURE:
                    case DataTypes.SensorTypes.ST_DEVICE_THERMOMETER: 

                        // InIndex is one-based here: InIndex 1 reads Analogs[0]. An index outside
                        // the array throws, and the catch turns that into a logged null.
                        if (r.IsAnalogs && r.Analogs[this.InIndex-1] != null)                            
                        {
                            uint analog = r.Analogs[this.InIndex-1].Value;
                            // A reading of 65535 marks an absent value; returning here skips the
                            // IDinDB assignment and leaves sdata null.
                            if (analog == ushort.MaxValue) return null;

                            sdata = analog;
                            // With a calibration, the raw value maps through it and a null result
                            // drops the parameter; without one, the raw count is reported as a
                            // double, so 512 becomes 512.0.
                            value = this.Calibration != null ?this.Calibration.GetValue(analog): (object)(double)analog;
                            if (value != null)
                            {
                                pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, value);
                            }
                        }
                        break;
                    case DataTypes.SensorTypes.ST_PASSENGER_RFID_READER: 
                        // Uses the same one-based slot lookup as the analogs, but the value is
                        // passed as a long with no calibration.
                        if (r.IsAnalogs && r.RFID[this.InIndex-1] != null)
                        {
                            long lValue = r.RFID[this.InIndex-1].Value;
                            value = lValue;
                            pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, value);
                        }
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_FUEL_FREQUENCY_SENSOR:
                        
                        if (r.IsAnalogs && r.Frequency != null)
                        {
                            uint analog = r.Frequency.Value;
                            // Frequency follows the analog calibration path but has no 65535 check
                            // and does not fill sdata.
                            value = this.Calibration != null ?this.Calibration.GetValue(analog): (object)(double)analog;
                            if (value != null)
                            {
                                pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, value);
                            }
                        }                        
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_PASSENGER_COUNT:
                        if (r.IsAnalogs && r.Counter != null)
                        {
                            long lValue = r.Counter.Value;
                            value = lValue;
                            pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, value);
                        }
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_TC_ACCELERATE:
                    case DataTypes.SensorTypes.ST_DEVICE_TC_DECELERATE:
                    case DataTypes.SensorTypes.ST_DEVICE_TC_TURN:
                        // Accelerate, decelerate and turn report the raw analog reading as a long,
                        // skipping calibration and the 65535 check.
                        if (r.IsAnalogs && r.Analogs[this.InIndex - 1] != null)
                        {
                            long analog = r.Analogs[this.InIndex - 1].Value;
                            value = analog;
                            pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, value);
                        }
                        break;
                    // These types produce no parameter for this record type.
                    case DataTypes.SensorTypes.ST_DEVICE_PASSENGER_INSIDE:
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_IMMOBILIZER:
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_PTO:
                        break;
                }

                // Post-processing runs only when a parameter was built, so types that produced
                // nothing are never held by the keeping period.
                if (pData != null)
                {
                    switch (this.SType)
                    {
                        case DataTypes.SensorTypes.ST_DEVICE_IN_TO:
                        case DataTypes.SensorTypes.ST_DEVICE_ON_TO:
                        case DataTypes.SensorTypes.ST_DEVICE_IMMOBILIZER:
                            // обработатка таймаута бинарных бит-параметров
                            if (this.BinaryKeepingPeriod != TimeSpan.Zero)
                            {
                                if (bIn)
                                {
                                    this.BinaryKeepingTime = DateTime.MinValue; // не таймаут
                                }
                                else
                                { // bIn==false
                                    if (this.BinaryKeepingTime == DateTime.MinValue)
                                    {
                                        // The span is measured between record clocks, so it
                                        // depends on the order in which records for this instance
                                        // are processed; an older record gives a negative span,
                                        // which counts as inside the period.
                                        this.BinaryKeepingTime = r.RTCDate;
                                    }
                                    if (r.RTCDate - this.BinaryKeepingTime < this.BinaryKeepingPeriod)
                                    {
                                        // The held value is a plain true, built with the same
                                        // OutNegation as the live value.
                                        pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, true);
                                    }
                                }
                            }
                            break;
                    }
                    // Assigned after the keeping step because that step may swap pData for a fresh
                    // parameter, which would otherwise lack the id.
                    pData.IDinDB = this.IDConnectedParameter;
                }
             }
             catch (Exception ex)
             {
                 pData = null;
                 // Errors are logged and swallowed, so one bad record yields null rather than
                 // stopping the caller.
                 LogMgr.Log(LogMgr.LogLevel.Error, ex);
             }
            return pData;
        }

        protected override void SetExternalSensor(XmlNode xn)
        {
            // A missing attribute keeps InIndex at -1; a present but non-numeric one sets it to 0,
            // because TryParse writes 0 on failure.
            XmlAttribute xa = xn.Attributes["devInIndex"];
            if (xa != null) Int32.TryParse(xa.Value, out this.InIndex);      
        }
    }
}
