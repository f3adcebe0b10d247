/*
 * Turns raw device records into parameter values using per-sensor settings loaded from XML. The
 * abstract base holds the settings that every device kind shares: calibration, negation flags,
 * value limits and hold periods, each filled from its own XML string. SetConnectionFromXML hands
 * the connInfo element to the subclass, which reads where in the record the sensor's data sits.
 * Each subclass casts the record to its own device type in ProcessSensor, picks a field or slice
 * by sensor type, calibrates it where that applies, and returns a ParamData tagged with the
 * connected parameter's ID, or null. SetConectedParameterInfo must run before
 * SetCalibrationFromXML, because the calibration is built for the parameter type current at parse
 * time.
 */
using System;
using System.Globalization;
using System.Xml;

using Torlafen.DataTypes;
using Torlafen.SharedObj;
using Torlafen.SharedObj.EyeTekOffline;
using Torlafen.SharedObj.EyeTekOnline;
using Torlafen.SharedObj.RPK;

namespace Torlafen.SrvTools
{
  /// <summary>
  /// State set by the XML setters persists across ProcessSensor calls, and so does the binary hold
  /// timer.
  /// </summary>
  public abstract class SensorCfg
  {
    /// <summary>
    /// A fixed en-US format makes output limits such as "12.5" parse with a dot decimal separator
    /// whatever the server's culture is.
    /// </summary>
    public static readonly NumberFormatInfo NFI = new CultureInfo("en-US", false).NumberFormat;

    //  описание конфигурации датчика
    public readonly SensorTypes SType;
    public readonly int IDinDB;
    protected Calibration Calibration = null;
    protected bool InNegation;        // отрицать
    protected bool OutNegation;       // отрицать
    protected string CalibrationXML;
    protected string ParamsXML;
    protected string ConnectionXML;
    /// <summary>
    /// -1 is the default that SetParamsFromXML restores when the param is missing or unparsable.
    /// </summary>
    public long MaxSourceValue = -1L;  // параметр датчика - максимально возможное поступление 
    public long MinSourceValue = -1L;  // параметр датчика - минимально возможное поступление 
    public int MeasureCntToAvg = 16;   // параметр датчика - колличество замеров для получения среднего            
    protected TimeSpan BinaryKeepingPeriod = TimeSpan.Zero; // параметр датчика - период удержания значения для бинарных датчиков (ТС)
    /// <summary>
    /// Start marker for the binary hold, where DateTime.MinValue means the input was last seen
    /// true. It starts at an old fixed date rather than MinValue, so a false reading before any
    /// true one is not held: the elapsed time already exceeds any period.
    /// </summary>
    protected DateTime BinaryKeepingTime = new DateTime(2000, 1, 1);

    public double MaxOutputValue = double.MaxValue;  // параметр датчика - максимально возможное значение 
    public double MinOutputValue = double.MinValue;  // параметр датчика - # минимально возможное значение 
    public TimeSpan KeepingDelayPeriod = TimeSpan.Zero;

    // информация о подключении - эту информацию формат XML
    protected int IDConnectedParameter;
    /// <summary>
    /// Passed to Calibration.FromXML and to every ParamData.CreateParam call; it keeps the
    /// constructor's 0 if SetConectedParameterInfo is never called.
    /// </summary>
    protected ParamTypes PTypeConnectedParameter;

    public SensorCfg(SensorTypes sType, int idInDB)
    {
      this.SType = sType;
      this.IDinDB = idInDB;
      InNegation = false;
      OutNegation = false;
      // No real configuration equals "<>", so the first SetConnectionFromXML call is not skipped
      // by its equality check.
      this.CalibrationXML = "<>";
      this.ParamsXML = "<>";
      this.ConnectionXML = "<>";
      // Stays -1 until SetConectedParameterInfo runs; it is copied into each result's IDinDB.
      IDConnectedParameter = -1;
      this.PTypeConnectedParameter = 0;
      this.Calibration = null;
    }

    public void SetCalibrationFromXML(string xml)
    {
      // An empty string drops the calibration, so raw values are then passed through
      // uncalibrated. The same XML again is parsed again and gives the same calibration.
      if (xml == "")
      {
        this.Calibration = null;
      }
      else
      {
        this.CalibrationXML = xml;
        // The parameter type is read here, at parse time, so a later SetConectedParameterInfo does
        // not rebuild the calibration. CalibrationXML is updated even when parsing yields null.
        this.Calibration = Calibration.FromXML(xml, this.PTypeConnectedParameter);
        // An empty calibrations element may give no calibration, so only other null results are
        // logged.
        if (this.Calibration == null && xml != "<calibrations />")
          LogMgr.Log(LogMgr.LogLevel.Error, "Calibration parse NULL: SID={0}; CPT={1}; CXML={2}", this.IDinDB, this.PTypeConnectedParameter.ToString(), xml);
      }
    }

    public virtual void SetParamsFromXML(string xml)
    {
      // An empty string resets every parameter to its default, the same as the fresh-object
      // values. The same XML again is parsed again and gives the same parameters.
      if (xml == "")
      {
        InNegation = false;
        OutNegation = false;
        this.MaxSourceValue = -1L;
        this.MinSourceValue = -1L;
        this.MeasureCntToAvg = 16;
        this.BinaryKeepingPeriod = TimeSpan.Zero;
        this.MaxOutputValue = double.MaxValue;
        this.MinOutputValue = double.MinValue;
        this.KeepingDelayPeriod = TimeSpan.Zero;

      }
      else
      {
        XmlDocument xd = new XmlDocument();
        try
        {
          // On malformed XML the error is logged and the method returns before anything changes,
          // so the earlier parameters and ParamsXML stay in force.
          xd.LoadXml(xml);
        }
        catch (Exception ex)
        {
          LogMgr.Log(LogMgr.LogLevel.Error, ex);
          return;
        }
        this.ParamsXML = xml;
        XmlNode xn;
        XmlAttribute xa;

        // Each setting is reset to its default before its lookup, so a param left out of the new
        // XML reverts to the default instead of keeping its earlier value.
        InNegation = false;
        OutNegation = false;

        // SelectSingleNode takes the first matching param anywhere in the document, so with
        // duplicate names only the first counts.
        xn = xd.SelectSingleNode("descendant::param[@name=\"inNegation\"]");
        if (xn != null)
        {
          xa = xn.Attributes["value"];
          // Only a missing, empty or "0" value means false; any other text, such as "1" or "yes",
          // sets the flag.
          if (xa == null || xa.Value == "" || xa.Value == "0")
            InNegation = false;
          else
            InNegation = true;
        }

        xn = xd.SelectSingleNode("descendant::param[@name=\"outNegation\"]");
        if (xn != null)
        {
          xa = xn.Attributes["value"];
          if (xa == null || xa.Value == "" || xa.Value == "0")
            OutNegation = false;
          else
            OutNegation = true;
        }

        this.MaxSourceValue = -1L;
        this.MinSourceValue = -1L;
        this.MeasureCntToAvg = 16;

        xn = xd.SelectSingleNode("descendant::param[@name=\"maxSourceValue\"]");
        if (xn != null)
        {
          xa = xn.Attributes["value"];
          // On failure long.TryParse writes 0 into the field, so the explicit reset is what
          // restores -1; "abc" gives -1, not 0.
          if (xa != null && xa.Value != "")
            if (!long.TryParse(xa.Value, out this.MaxSourceValue)) this.MaxSourceValue = -1L;
        }

        xn = xd.SelectSingleNode("descendant::param[@name=\"minSourceValue\"]");
        if (xn != null)
        {
          xa = xn.Attributes["value"];
          if (xa != null && xa.Value != "")
            if (!long.TryParse(xa.Value, out this.MinSourceValue)) this.MinSourceValue = -1L;
        }

        xn = xd.SelectSingleNode("descendant::param[@name=\"measureCntToAvg\"]");
        if (xn != null)
        {
          xa = xn.Attributes["value"];
          // Same restore pattern: a bad count falls back to 16.
          if (xa != null && xa.Value != "")
            if (!int.TryParse(xa.Value, out this.MeasureCntToAvg)) this.MeasureCntToAvg = 16;
        }

        this.BinaryKeepingPeriod = TimeSpan.Zero;
        xn = xd.SelectSingleNode("descendant::param[@name=\"keepBinaryState\"]");
        if (xn != null)
        {
          // The value is in whole seconds. "30" gives a 30-second hold, while 0, negative or
          // unparsable values leave the period zero, which turns the hold off in the online
          // ProcessSensor.
          int intSeconds = 0;
          xa = xn.Attributes["value"];
          if (xa != null && xa.Value != "")
            if (!int.TryParse(xa.Value, out intSeconds)) intSeconds = 0;

          if (intSeconds > 0)
            this.BinaryKeepingPeriod = TimeSpan.FromSeconds(intSeconds);
        }

        this.MaxOutputValue = double.MaxValue;
        this.MinOutputValue = double.MinValue;

        xn = xd.SelectSingleNode("descendant::param[@name=\"maxOutputValue\"]");
        if (xn != null)
        {
          xa = xn.Attributes["value"];
          // NumberStyles.Float with NFI accepts forms such as "-3.5" or "1e3" but not thousands
          // separators; a failure restores the unbounded default.
          if (xa != null && xa.Value != "")
            if (!double.TryParse(xa.Value, NumberStyles.Float, NFI, out this.MaxOutputValue)) this.MaxOutputValue = double.MaxValue;
        }

        xn = xd.SelectSingleNode("descendant::param[@name=\"minOutputValue\"]");
        if (xn != null)
        {
          xa = xn.Attributes["value"];
          if (xa != null && xa.Value != "")
            if (!double.TryParse(xa.Value, NumberStyles.Float, NFI, out this.MinOutputValue)) this.MinOutputValue = double.MinValue;
        }

        this.KeepingDelayPeriod = TimeSpan.Zero;

        // Parsed like keepBinaryState: whole seconds, and only positive values take effect.
        xn = xd.SelectSingleNode("descendant::param[@name=\"keepingDelayPeriod\"]");
        if (xn != null)
        {
          int intSeconds = 0;
          xa = xn.Attributes["value"];
          if (xa != null && xa.Value != "")
            if (!int.TryParse(xa.Value, out intSeconds)) intSeconds = 0;

          if (intSeconds > 0)
            this.KeepingDelayPeriod = TimeSpan.FromSeconds(intSeconds);
        }

      }
    }

    public void SetConnectionFromXML(string xml)
    {
      // Passing the stored XML again does nothing, so the connection is not re-read.
      if (xml == this.ConnectionXML) return;
      XmlDocument xd = new XmlDocument();
      try
      {
        xd.LoadXml(xml);
      }
      catch (Exception ex)
      {
        LogMgr.Log(LogMgr.LogLevel.Error, ex);
        return;
      }
      // The XML is stored before the connInfo checks. XML that lacks connInfo or a non-empty kind
      // is still remembered, and a repeat of it returns at the equality test.
      this.ConnectionXML = xml;
      string kind;  /// тип подключения: internal | external
      XmlNode xn = xd.SelectSingleNode("descendant::connInfo");
      if (xn == null) return;
      XmlAttribute xa;
      xa = xn.Attributes["kind"];
      // Only the presence of a non-empty kind attribute gates the call; SetExternalSensor receives
      // the first connInfo element.
      if (xa == null || xa.Value == "") return;
      kind = xa.Value;
      SetExternalSensor(xn);
    }

    /// <summary>
    /// Subclasses read the connInfo attributes that locate the sensor's data in their own record
    /// type.
    /// </summary>
    protected abstract void SetExternalSensor(XmlNode xn);

    /// <summary>
    /// Sets the parameter the sensor feeds; it affects calibrations parsed afterwards and every
    /// later result.
    /// </summary>
    public void SetConectedParameterInfo(int idParam, ParamTypes paramType)
    {
      this.IDConnectedParameter = idParam;
      this.PTypeConnectedParameter = paramType;
    }

    public void GetConectedParameterInfo(out int idParam, out ParamTypes paramType)
    {
      idParam = this.IDConnectedParameter;
      paramType = this.PTypeConnectedParameter;
    }

    /// <summary>
    /// Returns the converted value, or null when the record has no usable data for this sensor type
    /// or decoding throws.
    /// </summary>
    public abstract ParamData ProcessSensor(object record);

    /// <summary>
    /// Here sdata is null and only the plain result is returned.
    /// </summary>
    public virtual ParamData ProcessSensorWithSourceOut(object record, out ulong? sdata)
    {
      sdata = null;
      return ProcessSensor(record);
    }
  }

  /// <summary>
  /// Decodes online records. Digital sensors read bits of Inputs, position and motion sensors read
  /// record fields, and the remaining types read a byte slice of Telemetric.
  /// </summary>
  public class EOnSensorCfg : SensorCfg
  {
    /// <summary>
    /// 1-based bit number in Inputs used by DigitalInput; InIndex 3 tests mask 4.
    /// </summary>
    public int InIndex;

    /// <summary>
    /// Byte offset and byte count of this sensor's value in Telemetric; while either is -1 the
    /// telemetry types produce no value.
    /// </summary>
    public int TelemStartPos;
    public int TelemLength;

    public EOnSensorCfg(SensorTypes sType, int idInDB)
      : base(sType, idInDB)
    {
      InIndex = -1;
      TelemStartPos = -1;
      TelemLength = -1;
    }

    public override ParamData ProcessSensor(object record)
    {
      // The cast is outside the try block, so a record of another type throws InvalidCastException
      // to the caller instead of returning null.
      EyeTekOnlineRecord r = (EyeTekOnlineRecord)record;

      byte[] tlmData = null;

      ParamData res = null;
      bool binaryVal = false;

      try
      {
        // The slice goes into a zeroed 8-byte buffer, so the 2-, 4- and 8-byte reads below see
        // unused high bytes as zero. Example: with a 10-byte Telemetric, start 4 and length 2, the
        // check passes because 10 - 4 >= 2, and bytes 4 and 5 land at positions 0 and 1. A length
        // over 8 makes Array.Copy throw, and the catch turns that into null.
        if (this.TelemStartPos > -1 && this.TelemLength > 0 && r.Telemetric != null)
          if (r.Telemetric.Length - this.TelemStartPos >= this.TelemLength)
          {
            tlmData = new byte[8];
            Array.Clear(tlmData, 0, tlmData.Length);
            Array.Copy(r.Telemetric, this.TelemStartPos, tlmData, 0, this.TelemLength);
          }

        object t;
        UInt32 tlm_uint32;
        Int16 tlm_int16;
        Int64 tlm_int64;

        switch (this.SType)
        {
          case SensorTypes.DigitalInputOn:
            binaryVal = (byte)((int)r.Inputs & 0x1) > 0; // on - first byte of digital input
            // XOR applies the input negation: a set bit with InNegation true gives false.
            binaryVal = binaryVal ^ this.InNegation;
            res = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, binaryVal);
            break;

          case SensorTypes.DigitalInput:
            binaryVal = (((int)r.Inputs & (1 << (this.InIndex - 1))) > 0);
            binaryVal = binaryVal ^ this.InNegation;
            res = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, binaryVal);
            break;

          case SensorTypes.Latitude:
            res = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, (double)r.Latitude, (double)r.Longitude);
            break;

          case SensorTypes.MaxSpeed:
            // A null field leaves res null, so the method returns null.
            if (!r.MaxSpeed.HasValue) break;
            t = (double)r.MaxSpeed.Value;
            res = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, t);
            break;

          case SensorTypes.Speed:
            if (!r.Speed.HasValue) break;
            t = (double)r.Speed.Value;
            res = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, t);
            break;

          case SensorTypes.DistanceD:
            t = (double)r.DistanceD;
            res = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, t);
            break;

          case SensorTypes.Direction:
            if (!r.Direction.HasValue) break;
            t = (double)r.Direction.Value;
            res = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, t);
            break;

          case SensorTypes.Generic:
          case SensorTypes.VoltageInt16:
          case SensorTypes.VoltageInt32:
          case SensorTypes.Temperature:
          case SensorTypes.VoltageInt64:
          case SensorTypes.VoltageInternalInt32:
          case SensorTypes.VoltageTube:
          case SensorTypes.FuelInt:
          case SensorTypes.FuelFlow:
          case SensorTypes.FuelFlowSec:
          case SensorTypes.GenericKeeped:
            // Reads the low four buffer bytes as an unsigned integer in the machine's byte order.
            // The calibration maps it when present, or else the raw number is used as a double; a
            // null from the calibration gives no result.
            if (this.TelemStartPos > -1 && tlmData != null)
            {
              tlm_uint32 = BitConverter.ToUInt32(tlmData, 0); // to_tsInt32
              t = (this.Calibration != null) ? this.Calibration.GetValue(tlm_uint32) : (double)tlm_uint32;

              if (t != null)
              {
                res = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, t);
              }
            }
            break;

          case SensorTypes.LineVoltage:
            if (this.TelemStartPos > -1 && tlmData != null)
            {
              // Signed 16-bit read, so the bytes FF FF give -1 before calibration.
              tlm_int16 = BitConverter.ToInt16(tlmData, 0);
              t = (this.Calibration != null) ? this.Calibration.GetValue(tlm_int16) : (double)tlm_int16;
              if (t != null)
              {
                res = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, t);
              }
            }
            break;

          case SensorTypes.FuelCounter:
          case SensorTypes.FuelCounterIcumeasa:
          case SensorTypes.Satelites:
          case SensorTypes.HardwareState:
          case SensorTypes.RFID:
            if (this.TelemStartPos > -1 && tlmData != null)
            {
              // All 8 bytes are read as a signed 64-bit value and passed on uncalibrated.
              tlm_int64 = BitConverter.ToInt64(tlmData, 0);
              t = tlm_int64;
              res = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, t);
            }
            break;
          // No value is produced for this type, so the method returns null.
          case SensorTypes.DigitalInputExtended:
            break;
        }

        if (res != null)
        {
          switch (this.SType)
          {
            case SensorTypes.DigitalInput:
            case SensorTypes.DigitalInputOn:
            case SensorTypes.DigitalInputExtended:
              // A true reading clears the timer marker, and the first false after it starts the
              // timer. While the elapsed time is under the period, the result is replaced with
              // true. With a 30-second period, an input that drops at time T reads true until
              // T+30s, then false. binaryVal already includes InNegation.
              if (this.BinaryKeepingPeriod != TimeSpan.Zero)
              {
                if (binaryVal)
                  this.BinaryKeepingTime = DateTime.MinValue;
                else
                {
                  if (this.BinaryKeepingTime == DateTime.MinValue)
                    this.BinaryKeepingTime = DateTime.UtcNow;
                  if ((DateTime.UtcNow - this.BinaryKeepingTime) < this.BinaryKeepingPeriod)
                  {
                    res = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, true);
                  }
                }
              }
              break;
          }

          // Tags the result with the connected parameter ID, which is -1 if none was set.
          res.IDinDB = IDConnectedParameter;
        }

      }
      catch (Exception ex)
      {
        // Any decoding failure, such as a bad buffer copy or a calibration error, is logged and
        // gives null.
        res = null;
        LogMgr.Log(LogMgr.LogLevel.Error, ex);
      }

      return res;
    }

    /// <summary>
    /// A missing attribute keeps the current value, while a present but non-numeric one sets it to
    /// 0, since TryParse writes 0 on failure.
    /// </summary>
    protected override void SetExternalSensor(XmlNode xn)
    {
      XmlAttribute xa;
      xa = xn.Attributes["devInIndex"];
      if (xa != null) Int32.TryParse(xa.Value, out this.InIndex);
      xa = xn.Attributes["tlmStartPos"];
      if (xa != null) Int32.TryParse(xa.Value, out this.TelemStartPos);
      xa = xn.Attributes["tlmLength"];
      if (xa != null) Int32.TryParse(xa.Value, out this.TelemLength);
    }
  }

  /// <summary>
  /// Decodes offline records, where most sensor types read entry InIndex-1 of the Inputs array.
  /// </summary>
  public class EOffSensorCfg : SensorCfg
  {
    /// <summary>
    /// 1-based index into Inputs; for Temperature and Speed, a value of 0 or less selects the
    /// built-in reading instead.
    /// </summary>
    public int InIndex;

    public EOffSensorCfg(SensorTypes sType, int idInDB)
      : base(sType, idInDB)
    {
      InIndex = -1;
    }

    public override ParamData ProcessSensor(object record)
    {
      // This cast is also outside the try, so a wrong record type propagates to the caller.
      EyeTekOfflineRecord r = (EyeTekOfflineRecord)record;

      ParamData res = null;

      try
      {

        object t;
        bool b;

        switch (this.SType)
        {
          case SensorTypes.DigitalInputOn:
            b = r.Ignition;
            b = b ^ this.InNegation;
            res = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, b);
            break;
          case SensorTypes.Latitude:
            res = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, r.LatitudeD, r.LongitudeD);
            break;
          case SensorTypes.Satelites:
            res = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, (long)r.Satelites);
            break;
          case SensorTypes.RFID:
            res = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, r.RFID);
            break;
          case SensorTypes.Direction:
            res = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, (double)r.DirectionF);
            break;
          case SensorTypes.Temperature:
            t = null;
            // Example: InIndex 2 reads Inputs[1], which is converted to int for the calibration or
            // to double when used raw.
            if (this.InIndex <= 0)
              t = (double)r.InnerTemperature;
            else
              t = (this.Calibration != null) ? this.Calibration.GetValue((int)r.Inputs[this.InIndex - 1]) : (double)r.Inputs[this.InIndex - 1];
            if (t != null)
            {
              res = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, t);
            }
            break;
          case SensorTypes.Speed:
            if (this.InIndex <= 0)
              t = (double)r.SpeedF;
            else
              t = (this.Calibration != null) ? this.Calibration.GetValue((int)r.Inputs[this.InIndex - 1]) : (double)r.Inputs[this.InIndex - 1];
            if (t != null)
            {
              res = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, t);
            }
            break;


          case SensorTypes.Generic:
          case SensorTypes.MaxSpeed:
          case SensorTypes.VoltageInt16:
          case SensorTypes.VoltageInt32:
          case SensorTypes.VoltageInternalInt32:
          case SensorTypes.VoltageTube:
          case SensorTypes.FuelInt:
          case SensorTypes.FuelFlow:
          case SensorTypes.FuelFlowSec:
          case SensorTypes.DigitalInput:
          case SensorTypes.DigitalInputExtended:
          case SensorTypes.GenericKeeped:
          case SensorTypes.VoltageInt64:
            // With the default InIndex of -1 this reads Inputs[-2], which throws and is caught, so
            // the sensor yields null until devInIndex is set.
            t = (this.Calibration != null) ? this.Calibration.GetValue((int)r.Inputs[this.InIndex - 1]) : (double)r.Inputs[this.InIndex - 1];
            if (t != null)
            {
              res = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, t);
            }
            break;

          case SensorTypes.FuelCounter:
          case SensorTypes.FuelCounterIcumeasa:
          case SensorTypes.HardwareState:
            // Counter-like values are passed as a raw long, without calibration.
            t = (long)r.Inputs[this.InIndex - 1];
            res = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, t);
            break;

          // DistanceD, and any type not listed, produce null.
          case SensorTypes.DistanceD:
            break;
        }


        if (res != null)
          res.IDinDB = IDConnectedParameter;

      }
      catch (Exception ex)
      {
        res = null;
        LogMgr.Log(LogMgr.LogLevel.Error, ex);
      }

      return res;
    }

    /// <summary>
    /// Parses only devInIndex, keeping the value when the attribute is missing and setting 0 when
    /// it is not numeric.
    /// </summary>
    protected override void SetExternalSensor(XmlNode xn)
    {
      XmlAttribute xa = xn.Attributes["devInIndex"];
      if (xa != null) Int32.TryParse(xa.Value, out this.InIndex);
    }
  }

  /// <summary>
  /// Decodes RPK records, where every type that produces a value reads entry InIndex-1 of Inputs.
  /// </summary>
  public class RPKSensorCfg : SensorCfg
  {
    public int InIndex;

    public RPKSensorCfg(SensorTypes sType, int idInDB)
      : base(sType, idInDB)
    {
      InIndex = -1;
    }

    public override ParamData ProcessSensor(object record)
    {
      // The cast is outside the try, so a wrong record type propagates to the caller.
      RPKRecord r = (RPKRecord)record;
      ParamData res = null;

      try
      {
        object t;

        switch (this.SType)
        {
          case SensorTypes.FuelFlow:
          case SensorTypes.FuelFlowSec:
          case SensorTypes.Generic:
          case SensorTypes.MaxSpeed:
          case SensorTypes.VoltageInt16:
          case SensorTypes.VoltageInt32:
          case SensorTypes.VoltageInternalInt32:
          case SensorTypes.VoltageTube:
          case SensorTypes.VoltageInt64:
          case SensorTypes.FuelInt:
          case SensorTypes.DigitalInput:
          case SensorTypes.DigitalInputOn:
          case SensorTypes.DigitalInputExtended:
          case SensorTypes.Temperature:
          case SensorTypes.Speed:
          case SensorTypes.Direction:
          case SensorTypes.GenericKeeped:
            // Digital, speed and direction types also take this numeric path, so they give a
            // calibrated or raw double rather than a boolean.
            t = (this.Calibration != null) ? this.Calibration.GetValue((int)r.Inputs[this.InIndex - 1]) : (double)r.Inputs[this.InIndex - 1];
            if (t != null)
              res = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, t);
            break;

          case SensorTypes.FuelCounter:
          case SensorTypes.FuelCounterIcumeasa:
          case SensorTypes.HardwareState:
          case SensorTypes.RFID:
            // Counter-like values are passed as a raw long, without calibration.
            t = (long)r.Inputs[this.InIndex - 1];
            res = ParamData.CreateParam(this.PTypeConnectedParameter, this.OutNegation, t);
            break;

          // Position, distance and satellite types produce null for these records.
          case (SensorTypes.Latitude):
            break;

          case SensorTypes.DistanceD:
            break;

          case SensorTypes.Satelites:
            break;
        }

        if (res != null)
          res.IDinDB = IDConnectedParameter;
      }
      catch (Exception ex)
      {
        res = null;
        LogMgr.Log(LogMgr.LogLevel.Error, ex);
      }

      return res;
    }

    /// <summary>
    /// Parses only devInIndex; a missing attribute keeps the value and a non-numeric one sets 0.
    /// </summary>
    protected override void SetExternalSensor(XmlNode xn)
    {
      XmlAttribute xa = xn.Attributes["devInIndex"];
      if (xa != null) Int32.TryParse(xa.Value, out this.InIndex);
    }
  }

}
