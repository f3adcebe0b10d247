/*
 * Turns one decoded Teltonika record into a ParamData value for the sensor this configuration
 * describes. For analog and fuel-type sensors it also reports the raw reading before calibration.
 * InIndex, set from the devInIndex XML attribute, addresses the source: 1 to 4 select the record's
 * In, Analog or Temperature slots, 5 and up map onto Can slots (5 is the acceleration alarm for
 * DI), and negative values select record-level fields such as Movement or Voltage. After the field
 * is read and, where set, passed through Calibration, a second step may hold a false binary
 * reading at true for BinaryKeepingPeriod. That hold uses BinaryKeepingTime kept on this object
 * between calls, so it depends on one sensor's records reaching the same instance in time order.
 */
using System;
using System.Security.Cryptography;
using System.Xml;

using Torlafen.DataTypes;
using Torlafen.SharedObj.Teltonica;

namespace Torlafen.SrvTools
{
    public class TeltonikaSensorCfg : SensorCfg
    {
        /// <summary>
        /// Input selector whose meaning depends on SType, as set out in each branch below. It
        /// defaults to -1 and is 0 when the devInIndex text does not parse.
        /// </summary>
        public int InIndex;

        public TeltonikaSensorCfg(SensorTypes sType, int idInDB)
            : base(sType, idInDB)
        {
            InIndex = -1;
        }

        /** Функция должна вернуть параметр типа ParamData по объекту record - объекту, десериализованному 
         *  из пакета Emulator_Data, но должна вернуть null, если в объекте нет параметра данных заданного типа SType.
         */
        public override ParamData ProcessSensor(object record)
        {
            // Same conversion as ProcessSensorWithSourceOut, with the raw source value discarded.
            ulong? val;
            return ProcessSensorWithSourceOut(record, out val);
        }

        /// <summary>
        /// sdata receives the uncalibrated reading only for the A, A1, Fuel, FuelLevel, EngCool,
        /// Ext1 and Ext2 types. For every other type, and when no value is found, it stays null.
        /// </summary>
        public override ParamData ProcessSensorWithSourceOut(object record, out ulong? sdata)
        {
            sdata = null;
            TelRecord rec = (TelRecord)record;
            ParamData par = null;
            object tmpval;
            // val starts as false because the keeping step after the switch reads it for every
            // type, including types that never set it.
            bool val = false;
            try
            {
                int tval,mask;
                uint tmpval2;

                switch (SType)
                {
                    case SensorTypes.DI2:
    #region DI2 обработка

                        // DI2 always reads the first digital input, In[0], whatever InIndex holds.
                        if (rec.In[0] != null) //если есть параметр DigIN
                        {
                            val = rec.In[0].Value;
                            val = val ^ InNegation;
                            par = ParamData.CreateParam
                                    (PTypeConnectedParameter, OutNegation, val);
                        }
                        break;

    #endregion обработка
                    case SensorTypes.DI:
    #region DI обработка

                        // InIndex maps DI inputs as follows: 1 to 4 read In[0] to In[3], 5 is an
                        // acceleration alarm, 6 to 21 are bits 0 to 15 of Can[15], and 22 to 27
                        // are bits 0 to 5 of Can[17]. Any other value yields no parameter.
                        if (InIndex == 5)   //если это акселерометр
                        {
                            val = false;
                            // An axis beyond 300 in either direction sets the input. For example,
                            // X = -350 with Y and Z inside the band gives true.
                            if (rec.AccelerationX != null && (rec.AccelerationX > 300 || rec.AccelerationX < -300))
                                val = true;
                            if (rec.AccelerationY != null && (rec.AccelerationY > 300 || rec.AccelerationY < -300))
                                val = true;
                            if (rec.AccelerationZ != null && (rec.AccelerationZ > 300 || rec.AccelerationZ < -300))
                                val = true;
                            val = val ^ InNegation;
                            par = ParamData.CreateParam
                                    (PTypeConnectedParameter, OutNegation, val);
                        }
                        else if (InIndex < 5 && rec.In[InIndex - 1] != null) //если есть параметр DigIN
                        {
                            val = rec.In[InIndex - 1].Value;
                            val = val ^ InNegation;
                            par = ParamData.CreateParam
                                    (PTypeConnectedParameter, OutNegation, val);
                        }
                        else if (InIndex > 5 && InIndex < 22 && rec.Can[15] != null) //если есть бинарный параметр CAN
                        {
                            // The CAN value is divided by 1000 and cast to ushort before the bit
                            // test. For example, InIndex 8 gives mask 1 << 2 = 4, and a Can[15]
                            // value of 12000 becomes 12, whose bit 2 is set, so val is true.
                            mask = 1 << (InIndex - 6);
                            val = ((ushort)(rec.Can[15].Value / 1000) & mask) > 0;
                            val = val ^ InNegation;
                            par = ParamData.CreateParam
                                    (PTypeConnectedParameter, OutNegation, val);
                        }
                        else if (InIndex >= 22 && InIndex < 28 && rec.Can[17] != null) //если есть бинарный параметр CAN
                        {
                            // Same scheme on Can[17], with bits counted from InIndex 22: InIndex
                            // 23 tests mask 2.
                            mask = 1 << (InIndex - 22);
                            val = ((ushort)(rec.Can[17].Value / 1000) & mask) > 0;
                            val = val ^ InNegation;
                            par = ParamData.CreateParam
                                    (PTypeConnectedParameter, OutNegation, val);
                        }
                        break;

    #endregion обработка

                    case SensorTypes.GPS:
    #region GPS обработка

                        // A position is sent only when both coordinates are present; one missing
                        // coordinate gives null.
                        if (rec.Latitude != null && rec.Longitude != null) // если присутствуют GPS координаты
                        {
                            par = ParamData.CreateParam
                                    (PTypeConnectedParameter, OutNegation, (double)rec.Latitude.Value, (double)rec.Longitude.Value);
                        }
                        break;

    #endregion обработка

                    case SensorTypes.Speed:
                    case SensorTypes.SpeedGps:
                    case SensorTypes.SpeedEcm:
    #region Speed, SpeedGps обработка

                        // All three speed types read the GPS speed; CAN speed is handled
                        // separately by SpeedCan.
                        if (rec.SpeedGPS != null)
                        {
                            tmpval = (double)rec.SpeedGPS.Value;
                            par = ParamData.CreateParam
                                    (PTypeConnectedParameter, OutNegation, tmpval);
                        }
                        break;

    #endregion обработка

                    case SensorTypes.SpeedCan:
    #region SpeedCan обработка

                        if (rec.Can[5] != null)
                        {
                            // CAN values are divided by 1000 here, e.g. 85000 gives 85.0.
                            tmpval = rec.Can[5].Value / 1000d;
                            if (tmpval != null)
                                par = ParamData.CreateParam
                                        (PTypeConnectedParameter, OutNegation, tmpval);
                        }
                        break;
    #endregion обработка

                    case SensorTypes.Direction:
    #region Direction обработка
                        
                        if (rec.Direction != null)
                        {
                            tmpval = (double)rec.Direction.Value;
                            par = ParamData.CreateParam
                                    (PTypeConnectedParameter, OutNegation, tmpval);
                        }
                        break;
    #endregion обработка

                    case SensorTypes.SatCnt:
    #region SatCnt обработка
                        if (rec.SatelitesCount != null)
                        {
                            // The satellite count, like the RFID and GSM level below, is passed as
                            // a long rather than a double.
                            tmpval = (long)rec.SatelitesCount.Value;
                            par = ParamData.CreateParam
                                    (PTypeConnectedParameter, OutNegation, tmpval);
                        }
                        break;
    #endregion обработка
                    
                    case SensorTypes.T:
    #region T обработка
                        // InIndex 4 or less reads Temperature[InIndex - 1]; larger values read
                        // Can[InIndex - 5] divided by 1000, e.g. InIndex 7 reads Can[2].
                        if (InIndex <= 4) //это один из температурных датч
                        {
                            if (rec.Temperature[InIndex - 1] != null)
                            {
                                // A reading above 120 leaves the branch with no parameter rather
                                // than passing the value on.
                                if (rec.Temperature[InIndex - 1] > 120) //если температура выше 120, то, скорее всего, это ошибка
                                    break;
                                tmpval = (double)rec.Temperature[InIndex - 1].Value;
                                par = ParamData.CreateParam
                                        (PTypeConnectedParameter, OutNegation, tmpval);
                            }
                        }
                        else //это CAN температурный датч
                        {
                            if (rec.Can[InIndex-5] != null)
                            {
                                tmpval = rec.Can[InIndex - 5].Value / 1000d;
                                par = ParamData.CreateParam
                                        (PTypeConnectedParameter, OutNegation, tmpval);
                            }
                        }
                        break;
    #endregion обработка

                    case SensorTypes.Odo:
    #region Odo обработка
                        // VirtualOdometer is passed without scaling, unlike the G626 distance,
                        // which is divided by 1000.
                        if (rec.VirtualOdometer != null)
                        {
                            tmpval = (double)rec.VirtualOdometer.Value;
                            par = ParamData.CreateParam
                                    (PTypeConnectedParameter, OutNegation, tmpval);
                        }
                        break;
    #endregion обработка

                    case SensorTypes.EngineWorktimeCan:
    #region EngineWorktimeCan обработка

                        if (rec.Can[1] != null)
                        {
                            // Engine work time comes from Can[1], divided by 1000.
                            tmpval = rec.Can[1].Value / 1000d;
                            if (tmpval != null)
                                par = ParamData.CreateParam
                                        (PTypeConnectedParameter, OutNegation, tmpval);
                        }
                        break;

    #endregion обработка

                    case SensorTypes.AccelGeneral:
    #region AccelGeneral обработка
                        // InIndex -1, 0 and 1 all read the combined Accelerometer value, and 2 to
                        // 4 read the X, Y and Z axes. Any other InIndex gives no parameter.
                        switch (this.InIndex)
                        {
                            case -1:
                            case 0:
                            case 1:
                                if (rec.Accelerometer != null)
                                {
                                    tval = rec.Accelerometer.Value;
                                    // With a Calibration, the raw reading goes through GetValue,
                                    // and a null result from it means no parameter is made.
                                    // Without one, the raw value is boxed as a double so both
                                    // branches of the conditional are object.
                                    tmpval = this.Calibration != null ?
                                            this.Calibration.GetValue(tval) : (object)(double)tval;
                                    if (tmpval != null)
                                        par = ParamData.CreateParam
                                                (PTypeConnectedParameter, OutNegation, tmpval);
                                }
                                break;
                            case 2: //AccelerationX
                                if (rec.AccelerationX != null)
                                {
                                    tval = rec.AccelerationX.Value;
                                    tmpval = this.Calibration != null ?
                                            this.Calibration.GetValue(tval) : (object)(double)tval;
                                    if (tmpval != null)
                                        par = ParamData.CreateParam
                                                (PTypeConnectedParameter, OutNegation, tmpval);
                                }
                                break;
                            case 3: //AccelerationY
                                if (rec.AccelerationY != null)
                                {
                                    tval = rec.AccelerationY.Value;
                                    tmpval = this.Calibration != null ?
                                            this.Calibration.GetValue(tval) : (object)(double)tval;
                                    if (tmpval != null)
                                        par = ParamData.CreateParam
                                                (PTypeConnectedParameter, OutNegation, tmpval);
                                }
                                break;
                            case 4: //AccelerationZ
                                if (rec.AccelerationZ != null)
                                {
                                    tval = rec.AccelerationZ.Value;
                                    tmpval = this.Calibration != null ?
                                            this.Calibration.GetValue(tval) : (object)(double)tval;
                                    if (tmpval != null)
                                        par = ParamData.CreateParam
                                                (PTypeConnectedParameter, OutNegation, tmpval);
                                }
                                break;
                        }
                        break;
    #endregion обработка

                    case SensorTypes.Movement:
    #region Movement обработка
                        // Movement has three sources: a negative InIndex reads the record's motion
                        // flag, 1 to 4 read a calibrated analog input, and 5 or more read a
                        // calibrated CAN slot.
                        if (InIndex < 0) //признак движения
                        {
                            if (rec.Movement != null)
                            {
                                val = rec.Movement.Value;
                                val = val ^ InNegation;
                                par = ParamData.CreateParam
                                        (PTypeConnectedParameter, OutNegation, val);
                            }
                        }
                        else if (InIndex <= 4) //аналоговый вход
                        {
                            if (rec.Analog[InIndex - 1] != null)
                            {
                                tmpval2 = rec.Analog[InIndex - 1].Value;
                                tmpval = this.Calibration != null ?
                                        this.Calibration.GetValue(tmpval2) : (object)(double)tmpval2;
                                if (tmpval != null)
                                    par = ParamData.CreateParam
                                            (PTypeConnectedParameter, OutNegation, tmpval);
                            }
                        }
                        else //CAN датч
                        {
                            if (rec.Can[InIndex - 5] != null)
                            {
                                // The CAN slot is cast to uint without dividing by 1000, so
                                // calibration sees the raw CAN number.
                                tmpval2 = (uint)rec.Can[InIndex - 5];
                                tmpval = this.Calibration != null ?
                                        this.Calibration.GetValue(tmpval2) : (object)(double)tmpval2;
                                if (tmpval != null)
                                    par = ParamData.CreateParam
                                            (PTypeConnectedParameter, OutNegation, tmpval);
                            }
                        }
                        break;
    #endregion обработка

                    case SensorTypes.U:
    #region U обработка
                        // A negative InIndex reads the Voltage field; any other value reads
                        // Analog[InIndex - 1], including values above 4.
                        if (InIndex < 0) //будем считать, что это Voltage
                        {
                            if (rec.Voltage != null)
                            {
                                tmpval = (double)rec.Voltage.Value;
                                par = ParamData.CreateParam
                                        (PTypeConnectedParameter, OutNegation, tmpval);
                            }
                        }
                        else if (rec.Analog[InIndex - 1] != null)
                        {
                            tmpval2 = rec.Analog[InIndex - 1].Value;
                            tmpval = this.Calibration != null ?
                                    this.Calibration.GetValue(tmpval2) : (object)(double)tmpval2;
                            if (tmpval != null)
                                par = ParamData.CreateParam
                                        (PTypeConnectedParameter, OutNegation, tmpval);
                        }
                        break;
    #endregion обработка

                    case SensorTypes.A:
                    case SensorTypes.A1:
                    case SensorTypes.Fuel:
                    case SensorTypes.FuelLevel:
                    case SensorTypes.EngCool:
                    case SensorTypes.Ext1:
                    case SensorTypes.Ext2:
    #region A, Fuel обработка
                        // InIndex 4 or less reads Analog[InIndex - 1]; larger values read
                        // Can[InIndex - 5] as a raw uint, e.g. InIndex 6 reads Can[1].
                        if (InIndex <= 4) //аналоговый вход
                        {
                            if (rec.Analog[InIndex - 1] != null)
                            {
                                tmpval2 = rec.Analog[InIndex - 1].Value;
                                // sdata takes the raw reading before Calibration converts it, so
                                // the caller gets both the source and the converted value.
                                sdata = tmpval2;
                                tmpval = this.Calibration != null ?
                                        this.Calibration.GetValue(tmpval2) : (object)(double)tmpval2;
                                if (tmpval != null)
                                    par = ParamData.CreateParam
                                            (PTypeConnectedParameter, OutNegation, tmpval);
                            }
                        }
                        else //CAN датч
                        {
                            if (rec.Can[InIndex - 5] != null)
                            {
                                tmpval2 = (uint)rec.Can[InIndex - 5];
                                sdata = (ulong)tmpval2;
                                tmpval = this.Calibration != null ?
                                        this.Calibration.GetValue(tmpval2) : (object)(double)tmpval2;
                                if (tmpval != null)
                                    par = ParamData.CreateParam
                                            (PTypeConnectedParameter, OutNegation, tmpval);
                            }
                        }
                        break;
    #endregion обработка
                    
                    case SensorTypes.ID:
    #region ID обработка

                        if (rec.RFID != null)
                        {
                            tmpval = (long)rec.RFID;
                            par = ParamData.CreateParam
                                    (PTypeConnectedParameter, OutNegation, tmpval);
                        }
                        break;

    #endregion обработка

                    case SensorTypes.LockDistance:
                    case SensorTypes.UnlockTime:
    #region LockDistance, UnlockTime обработка

                        // These types always read Can[InIndex - 5] and store the slot's value as
                        // it is, with no scaling or calibration.
                        if (rec.Can[InIndex - 5] != null)
                        {
                            tmpval = rec.Can[InIndex - 5];
                            par = ParamData.CreateParam
                                    (PTypeConnectedParameter, OutNegation, tmpval);
                        }
                        break;

    #endregion обработка

                    case SensorTypes.GsmLevel:
    #region GsmLevel обработка

                        if (rec.GSMLevel != null)
                        {
                            tmpval = (long)rec.GSMLevel.Value;
                            par = ParamData.CreateParam
                                    (PTypeConnectedParameter, OutNegation, tmpval);
                        }
                        break;

    #endregion обработка

                    // These types are accepted but produce no parameter from this record.
                    case SensorTypes.ADBlue:
                    case SensorTypes.Timeout:
                    case SensorTypes.JammerLevel:
    #region ADBlue, Timeout, JammerLevel обработка

                        break;

    #endregion обработка

                    case SensorTypes.Driver2:
    #region Driver2 обработка

                        break;

    #endregion обработка

                }
                // When BinaryKeepingPeriod is non-zero, binary types get an extra step: a false
                // reading is held at true until the period has passed since the first false
                // record. It applies to DI and DI2, and to Movement only when InIndex is negative,
                // since the analog and CAN Movement paths leave val false.
                if (par != null)
                {
                    switch (SType)
                    {
                        case SensorTypes.DI:
                        case SensorTypes.DI2:
                        case SensorTypes.Movement:
                            if (this.BinaryKeepingPeriod != TimeSpan.Zero && (SType != SensorTypes.Movement || InIndex < 0))
                            {
                                // val here is the value after InNegation. A true reading clears
                                // the hold, so the next false reading starts a new period.
                                if (val)
                                    this.BinaryKeepingTime = DateTime.MinValue;
                                else
                                {
                                    // Example with a 60 second period: the first false record at t
                                    // = 0 sets BinaryKeepingTime and is reported as true. A false
                                    // record at t = 30 is still reported as true, and one at t =
                                    // 90 passes false through.
                                    if (this.BinaryKeepingTime == DateTime.MinValue)
                                        this.BinaryKeepingTime = rec.RTCDate;
                                    if (rec.RTCDate - this.BinaryKeepingTime < this.BinaryKeepingPeriod)
                                        par = ParamData.CreateParam(PTypeConnectedParameter, OutNegation, true);
                                }
                            }
                            break;
                    }
                    // IDinDB is set after the keeping step, so it also lands on a replaced
                    // parameter.
                    par.IDinDB = this.IDConnectedParameter;
                }
            }
            catch (Exception ex)
            {
                // An exception raised while reading the record, such as a failed cast or an index
                // outside one of its arrays, is logged and turns the result into null. sdata may
                // already have been set by then.
                par = null;
                LogMgr.Log(LogMgr.LogLevel.Error, ex);//запись в лог
            }
            return par;
        }


        protected override void SetExternalSensor(XmlNode xn)
        {
            // A missing attribute keeps the constructor's -1; int.TryParse writes 0 when the text
            // does not parse.
            XmlAttribute inIndAttr = xn.Attributes["devInIndex"];
            if (inIndAttr != null)
                int.TryParse(inIndAttr.Value, out InIndex);
        }
    }
}
