/*
 * Turns one decoded G626 record into a ParamData value for the single sensor this configuration
 * describes. The base class supplies SType, the negation flags and the connected parameter type
 * and id. SetExternalSensor fills InIndex from the sensor's XML node. ProcessSensor then picks the
 * record field by SType, builds the value and stamps it with IDConnectedParameter; types with no
 * working branch give null.
 */
using System;
using System.Security.Cryptography;
using System.Xml;

using Torlafen.DataTypes;
using Torlafen.SharedObj.G626;

namespace Torlafen.SrvTools
{
    public class G626SensorCfg : SensorCfg
    {
        /// <summary>
        /// Device input number taken from the devInIndex attribute. It stays -1 when the attribute
        /// is absent and becomes 0 when the attribute is present but not an integer. Only DI reads
        /// it here, and only the value 1 produces a result.
        /// </summary>
        public int InIndex;

        public G626SensorCfg(SensorTypes sType, int idInDB)
            : base(sType, idInDB)
        {
            InIndex = -1;
        }

        /** Функция должна вернуть параметр типа ParamData по объекту record - объекту, десериализованному 
         *  из пакета Emulator_Data, но должна вернуть null, если в объекте нет параметра данных заданного типа SType.
         */
        public override ParamData ProcessSensor(object record)
        {
            // The cast throws for any other record type, and the catch below turns that into a
            // logged error and a null result.
            G626Record rec = (G626Record)record;
            ParamData par = null;
            try
            {
                object tmpval;
                bool val;
                switch (SType)
                {
                    case SensorTypes.DI:
                        if (InIndex == 1)
                        {
                            val = rec.SOS; //если SOS
                            // XOR with InNegation inverts the raw flag for an input configured as
                            // inverted: SOS true with InNegation true gives false.
                            val = val ^ InNegation;
                            par = ParamData.CreateParam
                                    (PTypeConnectedParameter, OutNegation, val);
                        }
                        break;

                    case SensorTypes.GPS:
                        // Coordinates are taken as they stand, with no HasValue test, so a GPS
                        // sensor gets a parameter whenever the casts succeed.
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

                    case SensorTypes.Movement:
                        if (rec.Movement != null)
                        {
                            val = rec.Movement.Value;
                            val = val ^ InNegation;
                            par = ParamData.CreateParam
                                    (PTypeConnectedParameter, OutNegation, val);
                        }
                        break;

                    case SensorTypes.Odo: //пробег
                        if (rec.Distance.HasValue)
                        {
                            // Distance is divided by 1000 before storing, e.g. 12500 becomes 12.5.
                            tmpval = rec.Distance.Value / 1000d;
                            par = ParamData.CreateParam
                                    (PTypeConnectedParameter, OutNegation, tmpval);
                        }
                        break;

                    // These types are listed only to end without a parameter, so ProcessSensor
                    // returns null for them.
                    case SensorTypes.A: //analog или special
                        break;
                    case SensorTypes.T: //температура
                        break;
                    case SensorTypes.U: //напряжение
                        break;
                    case SensorTypes.ADBlue: //уровень AdBlue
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
            // A missing attribute leaves InIndex at the constructor's -1; int.TryParse writes 0
            // into InIndex when the text is not a valid integer.
            XmlAttribute inIndAttr = xn.Attributes["devInIndex"];
            if (inIndAttr != null)
                int.TryParse(inIndAttr.Value, out InIndex);
        }
    }
}
