/*
 * Maps one SteppRecord to at most one ParamData value for the configured sensor type. Binary
 * inputs come from bits of the Alarms field, GPS values are passed through directly, and
 * analog-style types read Analogs at InIndex, optionally through the calibration. No state is kept
 * between calls. ProcessSensor attaches the connected parameter id and returns null when nothing
 * is produced or when an exception is logged. SetExternalSensor fills InIndex from the devInIndex
 * XML attribute.
 */
using System;
using Torlafen.SharedObj.Stepp;
using System.Xml;


namespace Torlafen.SrvTools
{
    public class SteppSensorCfg : SensorCfg
    {
        /// <summary>
        /// Serves both as the input number for the Alarms bits (1 to 7) and as a direct index into
        /// Analogs; it is -1 until configured.
        /// </summary>
        public int InIndex;

        public SteppSensorCfg(DataTypes.SensorTypes sType, int idInDB)
            : base(sType, idInDB)
        {
            InIndex = -1;
        }

        public override ParamData ProcessSensor(object record)
        {
            // The cast sits outside the try, so a wrong record type throws to the caller.
            SteppRecord steppRec = (SteppRecord)record;
            ParamData pData = null;
            object value;
            try
            {
                switch (this.SType)
                {
                    case DataTypes.SensorTypes.ST_DEVICE_ON_TO:
                        // Ignition uses mask 128 of Alarms whatever InIndex is. bIn is declared
                        // here but is in scope for the whole switch, which is why the next case
                        // can assign it.
                        bool bIn = (byte)((int)steppRec.Alarms & 128) > 0;
                        bIn = bIn ^ this.InNegation;
                        pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, bIn);
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_IN_TO:
                        // InIndex n tests bit n-1, so InIndex 5 gives mask 16. Values outside 1 to
                        // 7, including the unset -1, give false before negation, so with
                        // InNegation set they report true.
                        switch (this.InIndex)
                        {
                            case 1:
                                bIn = (byte)((int)steppRec.Alarms & 1) > 0;
                                break;
                            case 2:
                                bIn = (byte)((int)steppRec.Alarms & 2) > 0;
                                break;
                            case 3:
                                bIn = (byte)((int)steppRec.Alarms & 4) > 0;
                                break;
                            case 4:
                                bIn = (byte)((int)steppRec.Alarms & 8) > 0;
                                break;
                            case 5:
                                bIn = (byte)((int)steppRec.Alarms & 16) > 0;
                                break;
                            case 6:
                                bIn = (byte)((int)steppRec.Alarms & 32) > 0;
                                break;
                            case 7:
                                bIn = (byte)((int)steppRec.Alarms & 64) > 0;
                                break;
                            default:
                                bIn = false;
                                break;
                        }
                        bIn = bIn ^ this.InNegation;
                        pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, bIn);
                        break;
                    case DataTypes.SensorTypes.ST_GPS_POS:                        
                        // Position, speed, distance and direction are always emitted, with no null
                        // or range checks.
                        pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, (double)steppRec.Latitude, (double)steppRec.Longitude);
                        break;
                    case DataTypes.SensorTypes.ST_GPS_SPEED_KM_H:
                    case DataTypes.SensorTypes.ST_GPS_SPEED_N_M:
                    case DataTypes.SensorTypes.ST_GPS_SPEED_M_KM:
                        value = (double)steppRec.Speed;
                        pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, value);
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_DISTANCE:
                        value = (double)steppRec.Distance;
                        pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, value);
                        break;
                    case DataTypes.SensorTypes.ST_GPS_DIRECTION:
                        value = (double)steppRec.Direction;
                        pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, value);
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_FUEL:
                    case DataTypes.SensorTypes.ST_DEVICE_TC_HOUR:
                    case DataTypes.SensorTypes.ST_DEVICE_TC_MIN:
                    case DataTypes.SensorTypes.ST_DEVICE_TC_SEC:
                    case DataTypes.SensorTypes.ST_DEVICE_RPM:
                    case DataTypes.SensorTypes.ST_DEVICE_ENGINE_HOUR:
                    case DataTypes.SensorTypes.ST_DEVICE_PEDALS_POSITION:
                    case DataTypes.SensorTypes.ST_DEVICE_TEMPERATURE:
                    case DataTypes.SensorTypes.ST_DEVICE_THERMOMETER:
                    case DataTypes.SensorTypes.ST_DEVICE_FUEL_FREQUENCY:                        
                        // Indexed by InIndex itself with no one-based shift, so InIndex 0 reads
                        // the first analog. An out-of-range index, such as the unset -1, throws
                        // and ends in a logged null.
                        uint analog = steppRec.Analogs[this.InIndex];
                        value = this.Calibration != null ? this.Calibration.GetValue(analog) : (object)(double)analog;
                        // A null result from the calibration drops the parameter.
                        if (value != null)
                        {
                            pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, value);
                        }
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_TEMPERATURE_FREQUENCY:
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_PASSENGER_COUNT:
                    case DataTypes.SensorTypes.ST_PASSENGER_RFID_READER:
                    case DataTypes.SensorTypes.ST_DEVICE_TC_ACCELERATE:
                    case DataTypes.SensorTypes.ST_DEVICE_TC_DECELERATE:
                    case DataTypes.SensorTypes.ST_DEVICE_TC_TURN:
                        // Counter, RFID and the accelerate, decelerate and turn types take the
                        // same analog slot raw as a long, skipping calibration.
                        long lValue = steppRec.Analogs[this.InIndex];
                        value = lValue;
                        pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, value);
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_PASSENGER_INSIDE:
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_IMMOBILIZER:
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_PTO:
                        break;
                }
                
                // There is no keeping-period step here, so binary inputs are reported exactly as
                // read.
                if (pData != null)
                    pData.IDinDB = this.IDConnectedParameter;
            }
            catch (Exception ex)
            {
                pData = null;
                LogMgr.Log(LogMgr.LogLevel.Error, ex);
            }
            return pData;
        }        

        protected override void SetExternalSensor(XmlNode xn)
        {
            XmlAttribute xa = xn.Attributes["devInIndex"];
            // A missing attribute keeps -1; non-numeric text sets 0, which here selects the first
            // analog.
            if (xa != null) Int32.TryParse(xa.Value, out this.InIndex);        
        }
    }
}
