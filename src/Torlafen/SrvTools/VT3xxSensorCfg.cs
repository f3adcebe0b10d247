/*
 * Maps one VT300Location record to at most one ParamData value for the configured sensor type.
 * Ignition and inputs come from bits of the nullable Input field, and GPS position, speed and
 * direction are passed through. Analog types read Analog1 or Analog2, chosen by InIndex,
 * optionally through the calibration. No state is kept between calls, and any exception is logged
 * and turned into null. SetExternalSensor fills InIndex from the devInIndex XML attribute.
 */
using System;
using Torlafen.SharedObj.VT300;
using System.Xml;


namespace Torlafen.SrvTools 
{
    public class VT3xxSensorCfg : SensorCfg 
    {
        /// <summary>
        /// One-based input bit number that also selects analog channel 1 or 2; it is -1 until
        /// configured.
        /// </summary>
        public int InIndex;

        public VT3xxSensorCfg( DataTypes.SensorTypes sType, int idInDB )
            : base(sType, idInDB)
        {
            InIndex = -1;
        }


        public override ParamData ProcessSensor(object record)
        {
            // The cast sits outside the try, so a record of another type throws to the caller.
            VT300Location vt300Rec = (VT300Location)record;
            ParamData pData = null;
            try
            {   
                switch (this.SType)
                {
                    case DataTypes.SensorTypes.ST_DEVICE_ON_TO:
                        // A record without Input data yields no parameter for either binary type.
                        if (!vt300Rec.Input.HasValue) break;
                        bool bIn = ( vt300Rec.Input.Value & 16 ) > 0;
                        bIn = bIn ^ this.InNegation;
                        pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, bIn);
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_IN_TO:
                        if (!vt300Rec.Input.HasValue) break;
                        // InIndex n tests bit n-1, so InIndex 2 tests mask 2; ignition above
                        // always tests mask 16.
                        bIn = (vt300Rec.Input.Value & (1 << (this.InIndex - 1))) > 0;
                        bIn = bIn ^ this.InNegation;
                        pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, bIn);
                        break;
                    case DataTypes.SensorTypes.ST_GPS_POS:
                        pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, (double)vt300Rec.Latitude, (double)vt300Rec.Longitude);
                        break;
                    case DataTypes.SensorTypes.ST_GPS_SPEED_KM_H:
                    case DataTypes.SensorTypes.ST_GPS_SPEED_N_M:
                    case DataTypes.SensorTypes.ST_GPS_SPEED_M_KM:
                        // value is declared in this case section but is in scope for the whole
                        // switch, which is why later cases assign it without declaring it.
                        object value = (double)vt300Rec.Speed;
                        pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, value);
                        break;
                    case DataTypes.SensorTypes.ST_GPS_DIRECTION:
                        value = (double)vt300Rec.Direction;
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
                        uint analog = 0;
                        // A missing selected channel breaks out of the case with no parameter. Any
                        // InIndex other than 1 or 2 skips both checks and keeps analog at 0, so
                        // the calibrated or raw zero is reported.
                        if (this.InIndex == 1)
                        {
                            if (vt300Rec.Analog1 != null)
                                analog = vt300Rec.Analog1.Value;
                            else
                                break;
                        }

                        if (this.InIndex == 2)
                        {
                            if (vt300Rec.Analog2 != null)
                                analog = vt300Rec.Analog2.Value;
                            else
                                break;
                        }
                        // With a calibration, a null result drops the parameter; without one, the
                        // raw value goes out as a double.
                        value = this.Calibration != null ? this.Calibration.GetValue(analog) : (object)(double)analog;
                        if (value != null)
                        {
                            pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, value);
                        }
                        break;
                    // These types have no source in this record and produce nothing.
                    case DataTypes.SensorTypes.ST_DEVICE_DISTANCE:
                        break;
                    case DataTypes.SensorTypes.ST_PASSENGER_RFID_READER:
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_FUEL_FREQUENCY_SENSOR:    
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_PASSENGER_COUNT:
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_TC_ACCELERATE:
                    case DataTypes.SensorTypes.ST_DEVICE_TC_DECELERATE:
                    case DataTypes.SensorTypes.ST_DEVICE_TC_TURN:
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_PASSENGER_INSIDE:
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_IMMOBILIZER:
                        break;
                }
                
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
            // A missing attribute keeps -1; non-numeric text sets 0 through TryParse, which
            // selects neither analog channel.
            if (xa != null) Int32.TryParse(xa.Value, out this.InIndex);      
        }
    }
}
