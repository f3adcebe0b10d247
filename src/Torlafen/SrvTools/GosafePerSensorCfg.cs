/*
 * Maps one decoded GosafePerRecord to the ParamData value of the sensor this configuration stands
 * for. Discrete inputs are bits of the record's Alarms word. DI2 always reads one fixed bit, while
 * DI uses InIndex to choose among seven bits; SetExternalSensor sets InIndex from the devInIndex
 * XML attribute. Position, speed and heading come straight from record fields. The result carries
 * IDConnectedParameter, and any exception is logged and turns the result into null.
 */
using System;
using System.Security.Cryptography;
using System.Xml;

using Torlafen.DataTypes;
using Torlafen.SharedObj.GosafePersonal;

namespace Torlafen.SrvTools
{
    public class GosafePerSensorCfg : SensorCfg
    {
        /// <summary>
        /// Selects which Alarms bit a DI sensor reports, 1 to 7. It is -1 by default and 0 if the
        /// attribute text is not an integer. Any value outside 1..7 gives a constant false input.
        /// </summary>
        public int InIndex;

        public GosafePerSensorCfg(SensorTypes sType, int idInDB)
            : base(sType, idInDB)
        {
            InIndex = -1;
        }

        /** Функция должна вернуть параметр типа ParamData по объекту record - объекту, десериализованному 
         *  из пакета Emulator_Data, но должна вернуть null, если в объекте нет параметра данных заданного типа SType.
         */
        public override ParamData ProcessSensor(object record)
        {
            GosafePerRecord rec = (GosafePerRecord)record;
            ParamData par = null;
            try
            {
                object tmpval;
                bool val;
                switch (SType)
                {
                    case SensorTypes.DI2:
                        // DI2 ignores InIndex and tests the same bit as DI input 1.
                        val = ((int)rec.Alarms & 0x200000) != 0;
                        val = val ^ InNegation;
                        par = ParamData.CreateParam
                                (PTypeConnectedParameter, OutNegation, val);
                        break;

                    case SensorTypes.DI:
                        switch (InIndex)
                        {
                            case 1:
                                val = ((int)rec.Alarms & 0x200000) != 0;
                                break;
                            case 2:
                                // Input 2 is active-low: it reports true when its bit is clear,
                                // the opposite of every other input in this switch.
                                val = ((int)rec.Alarms & 0x40000) == 0;
                                break;
                            case 3:
                                val = ((int)rec.Alarms & 0x10000) != 0;
                                break;
                            case 4:
                                val = ((int)rec.Alarms & 0x20) != 0;
                                break;
                            case 5:
                                val = ((int)rec.Alarms & 0x40) != 0;
                                break;
                            case 6:
                                val = ((int)rec.Alarms & 0x80) != 0;
                                break;
                            case 7:
                                val = ((int)rec.Alarms & 0x8000) != 0;
                                break;
                            // Unlike the G626 variant, an unmapped input still yields a parameter,
                            // holding false, or true after InNegation.
                            default:
                                val = false;
                                break;
                        }
                        // Example: InIndex 5 with bit 0x40 set in Alarms gives true, and
                        // InNegation true turns it into false.
                        val = val ^ InNegation;
                        par = ParamData.CreateParam
                                (PTypeConnectedParameter, OutNegation, val);
                        break;

                    case SensorTypes.GPS:
                        par = ParamData.CreateParam
                                (PTypeConnectedParameter, OutNegation, (double)rec.Latitude, (double)rec.Longitude);
                        break;

                    case SensorTypes.Speed:
                    case SensorTypes.SpeedGps:
                    case SensorTypes.SpeedEcm:
                        if (rec.Speed.HasValue)
                        {
                            tmpval = (double)rec.Speed.Value;
                            par = ParamData.CreateParam
                                    (PTypeConnectedParameter, OutNegation, tmpval);
                        }
                        break;

                    case SensorTypes.Direction:
                        if (rec.Direction.HasValue)
                        {
                            tmpval = (double)rec.Direction.Value;
                            par = ParamData.CreateParam
                                    (PTypeConnectedParameter, OutNegation, tmpval);
                        }
                        break;

                    // Analog, temperature and voltage types produce no parameter for this record
                    // type.
                    case SensorTypes.A:
                        break;
                    case SensorTypes.T:
                        break;
                    case SensorTypes.U:
                        break;
                }
                if (par != null) 
                    par.IDinDB = this.IDConnectedParameter;
            }
            catch (Exception ex)
            {
                par = null;
                LogMgr.Log(LogMgr.LogLevel.Error, ex);//запись в лог
            }
            return par;
        }

        protected override void SetExternalSensor(XmlNode xn)
        {
            // A missing attribute keeps -1 from the constructor; int.TryParse stores 0 when the
            // text does not parse.
            XmlAttribute inIndAttr = xn.Attributes["devInIndex"];
            if (inIndAttr != null)
                int.TryParse(inIndAttr.Value, out InIndex);
        }

    }
}
