/*
 * Maps one SatDogRecord to at most one ParamData value for the configured sensor type. Depending
 * on the type, the value comes from the In bits, GPS or vehicle speed and distance, temperatures,
 * fuel, voltage, rotation, satellite count or RFID. ProcessSensor works in one pass: a type switch
 * builds the parameter, then a second step applies the binary keeping period using
 * BinaryKeepingTime carried between calls, and the connected parameter id is attached last.
 * InIndex comes from the devInIndex XML attribute in SetExternalSensor and selects the input bit
 * or temperature slot. Types listed with an empty case produce nothing.
 */
using System;
using Torlafen.SharedObj.SatDog;
using System.Xml;


namespace Torlafen.SrvTools
{
    public class SatDogSensorCfg : SensorCfg
    {
        /// <summary>
        /// One-based input bit or temperature number; it is -1 until configured.
        /// </summary>
        public int InIndex;

        public SatDogSensorCfg(DataTypes.SensorTypes sType, int idInDB)
            : base(sType, idInDB)
        {
            InIndex = -1;
        }

        public override ParamData ProcessSensor(object record)
        {
            // The cast sits outside the try, so a record of another type throws to the caller
            // instead of being logged.
            SatDogRecord r = (SatDogRecord)record;
            ParamData pData = null;
            object value;
            bool bIn = false;
            try
            {
                switch (this.SType)
                {
                    case DataTypes.SensorTypes.ST_DEVICE_ON_TO:
                        // Ignition is one fixed bit of In (mask 16) and does not depend on
                        // InIndex.
                        bIn = (r.In & 16) > 0;
                        bIn = bIn ^ this.InNegation;
                        pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, bIn);
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_IN_TO:
                        // Shift binds tighter than &, so this tests In & (1 << (InIndex - 1)); for
                        // example, InIndex 3 gives mask 4.
                        bIn = (r.In & 1 << (this.InIndex - 1)) > 0;
                        bIn = bIn ^ this.InNegation;
                        pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, bIn);
                        break;
                    case DataTypes.SensorTypes.ST_GPS_POS:                        
                        // Coordinates are passed on with no range filter.
                        pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, (double)r.Latitude, (double)r.Longitude);
                        break;
                    case DataTypes.SensorTypes.ST_GPS_SPEED_KM_H:
                    case DataTypes.SensorTypes.ST_GPS_SPEED_N_M:
                    case DataTypes.SensorTypes.ST_GPS_SPEED_M_KM:
                        value = (double)r.SpeedGPS;
                        pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, value);
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_SPEED:                        
                        // Vehicle speed and both distances are optional and yield nothing when
                        // absent, while GPS speed and direction are always emitted.
                        if (r.SpeedVeh != null)
                        {
                            value = (double)r.SpeedVeh;
                            pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, value);                        
                        }
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_DISTANCE:
                        if (r.DistanceGPS != null)
                        {
                            value = (double)r.DistanceGPS;
                            pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, value);
                        }
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_DISTANCE_VEH:
                        if (r.DistanceVeh != null)
                        {
                            value = (double)r.DistanceVeh;
                            pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, value);
                        }
                        break;
                    case DataTypes.SensorTypes.ST_GPS_DIRECTION:
                        value = (double)r.Direction;
                        pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, value);
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_TEMPERATURE:
                        // Bounds are checked explicitly, so an unset or too large InIndex gives no
                        // parameter instead of an exception; InIndex 2 with three readings reads
                        // Temperatures[1].
                        if (r.Temperatures != null && this.InIndex > 0 && r.Temperatures.Length >= this.InIndex)
                        {
                            value = (double)r.Temperatures[this.InIndex-1];
                            pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, value);
                        }
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_FUEL:
                    case DataTypes.SensorTypes.ST_DEVICE_FUEL_FREQUENCY:                        
                        // Fuel and fuel frequency share one raw reading, mapped through the
                        // calibration when present and otherwise reported as a double.
                        if (r.Fuel != null)
                        {
                            int analog = r.Fuel.Value;
                            value = this.Calibration != null ? this.Calibration.GetValue(analog) : (object)(double)analog;
                            pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, value);
                        }
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_POWER_VOLTAGE:
                            value = (double)r.Voltage;
                            pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, value);                        
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_PEDALS_POSITION:
                        if (r.Rotation != null)
                        {
                            // Pedal position reuses the Rotation field uncalibrated, while RPM
                            // below maps the same field through the calibration.
                            value = (double)r.Rotation.Value;
                            pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, value);
                        }
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_RPM:
                        if (r.Rotation != null)
                        {
                            uint analog = r.Rotation.Value;
                            value = this.Calibration != null ? this.Calibration.GetValue(analog) : (object)(double)analog;
                            pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, value);
                        }
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_SATELLITS_COUNT:                            
                            // The satellite count goes out as a long, not a double.
                            value = (long)r.SatelitesCount;
                            pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, value);
                        break;
                    case DataTypes.SensorTypes.ST_PASSENGER_RFID_READER: 
                        if (r.RFID != null)
                        {
                            value = (long)r.RFID.Value;
                            pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, value);
                        }
                        break;
                    // The remaining types have no source in this record and produce no parameter.
                    case DataTypes.SensorTypes.ST_DEVICE_IMMOBILIZER:
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_TC_HOUR:
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_TC_MIN:
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_TC_SEC:
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_ENGINE_HOUR:
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_FUEL_FREQUENCY_SENSOR:
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_TEMPERATURE_FREQUENCY:
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_THERMOMETER:
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_PASSENGER_COUNT:
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_PASSENGER_INSIDE:
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_TC_ACCELERATE:
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_TC_DECELERATE:
                        break;
                    case DataTypes.SensorTypes.ST_DEVICE_TC_TURN:
                        break;
                }

                // Once the negated input is false, true keeps being reported until
                // BinaryKeepingPeriod has passed since the first false record's RTCDate, and a
                // true input clears the timer. With a 60 s period and false records at t and t+30
                // s, both report true; a false record at t+90 s reports false.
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
                                        // Time is taken from the record, so the held span depends
                                        // on records for this instance being processed in clock
                                        // order.
                                        this.BinaryKeepingTime = r.RTCDate;
                                    }
                                    if (r.RTCDate - this.BinaryKeepingTime < this.BinaryKeepingPeriod)
                                    {
                                        pData = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, true);
                                    }
                                }
                            }
                            break;
                    }

                    // Set after the keeping step because that step may replace pData with a new
                    // parameter.
                    pData.IDinDB = this.IDConnectedParameter;
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed, so the caller only sees null.
                pData = null;
                LogMgr.Log(LogMgr.LogLevel.Error, ex);
            }
            return pData;
        }

        protected override void SetExternalSensor(XmlNode xn)
        {
            XmlAttribute xa = xn.Attributes["devInIndex"];
            // A missing attribute leaves -1; unparsable text sets 0 through TryParse's failure
            // value, which also fails the temperature bounds check.
            if (xa != null) Int32.TryParse(xa.Value, out this.InIndex);            
        }
    }
}
