/*
 * Holds parameter values with their type and groups them into timed packets and per-device
 * batches. ParamData.CreateParam picks a subclass from the parameter type and unboxes the raw
 * values into a bool, a double, an Int64 or a latitude and longitude pair, and GetValue boxes that
 * value again. A ParamDataPacket gathers such values for one time and frame number. A DBDataPacket
 * gathers those packets for one device from a starting frame, together with the action to take and
 * the confirmation state of storing.
 */
using System;
using System.Collections.Generic;
using Torlafen.DataTypes;

namespace Torlafen.SrvTools 
{
    //информация о наборе данных
    public class ParamDataPacket
    {
        /// <summary>
        /// The list reference is readonly and created empty in the constructor, so it is never
        /// null; its contents stay free to change.
        /// </summary>
        public readonly List<ParamData> SDList;
        public DateTime Time;
        /// <summary>
        /// BadPacket starts false and FrameNr starts at 0 until the caller sets them.
        /// </summary>
        public bool BadPacket;
        public UInt32 FrameNr;
        
        public ParamDataPacket(DateTime time)
        {
            SDList = new List<ParamData>();
            Time = time;
            BadPacket = false;
            FrameNr = 0;
        }
    }

    /// <summary>
    /// One batch of packets from one device starting at the given frame; it starts as an
    /// unconfirmed insert.
    /// </summary>
    public class DBDataPacket
    {
        public readonly List<ParamDataPacket> PDPList;
        /// <summary>
        /// Set to NotConfirmed by the constructor; nothing in this class changes it afterwards.
        /// </summary>
        public DBDataPacket.ConfirmationType StoredDataConfirmation;
        public readonly DeviceCfg FromDevice;
        public readonly UInt32 FromFrameNR;

        public DBDataPacket.ActionType AcType;

        public DBDataPacket(DeviceCfg fromDevice, UInt32 fromFrame)
        {
            FromDevice = fromDevice;
            FromFrameNR = fromFrame;

            PDPList = new List<ParamDataPacket>();
            StoredDataConfirmation = ConfirmationType.NotConfirmed;
            AcType = ActionType.Insert;
        }

        /// <summary>
        /// STORE and UpdateDeviceInfo reuse the values 0 and 1, so INSERT_PARAMTABLE is 2. A value
        /// cannot tell an alias from the name it copies.
        /// </summary>
        public enum ActionType
        {
            Insert = 0,
            Update,
            // The archive packet DeviceG626 and DeviceGosafePersonal queue beside their data packet: handed on, not stored.
            INSERT_PARAMTABLE,
            STORE = Insert, UpdateDeviceInfo = Update
        }

        /// <summary>
        /// The aliases reuse existing values. None and NOT_CONFIRMED are 0, while Confirmed and
        /// PARTIALLY_CONFIRMED are both 1 and so compare equal to Success.
        /// </summary>
        public enum ConfirmationType
        {
            NotConfirmed = 0,
            Success = 1,
            Failed = 2,
            None = NotConfirmed, NOT_CONFIRMED = NotConfirmed, Confirmed = Success, PARTIALLY_CONFIRMED = Success
        }
    }

    public abstract class ParamData
    {
        public int IDinDB;
        public bool UseLastValue;
        /// <summary>
        /// Fixed at construction and read only through GetParamType.
        /// </summary>
        private readonly ParamTypes PType;
        
        public ParamData(ParamTypes paramType)
        {
            PType = paramType;
            // IDinDB keeps its default of 0 until the caller sets it.
            UseLastValue = false;
        }
        
        /// <summary>
        /// Builds a typed value from a raw value; unknown types give null, and a wrong boxed type
        /// or too few values is caught and also gives null.
        /// </summary>
        public static ParamData CreateParam ( ParamTypes paramType, bool valNegation, params object[] values )
        {
            ParamData paramData = null;

            // A single catch covers every branch, so a failed unbox, too few values, a null
            // element or a null array all end in a null result instead of an exception.
            try
            {
	            switch (paramType)
	            {
	            case ParamTypes.Bool:
	            case ParamTypes.BINARY:
	            case ParamTypes.DI_STATUS:
	            case ParamTypes.DO_CONTROL:
	            case ParamTypes.MotionValue:
	            case ParamTypes.GeoZone:
	            case ParamTypes.Shock:
	                // Negation inverts a flag and negates a number; location ignores it.
	                paramData = new BoolParamData(paramType, valNegation ? !(bool)values[0] : (bool)values[0]);
	                break;
	
	            case ParamTypes.Float:
	            case ParamTypes.Temperature:
	            case ParamTypes.Humidity:
	            case ParamTypes.Power:
	            case ParamTypes.Speed:
	            case ParamTypes.Angle:
	            case ParamTypes.FuelLevel:
	            case ParamTypes.Tacho:
	            case ParamTypes.AngleSpeed:
	            case ParamTypes.Distance:
	            case ParamTypes.InclinatioAngle:
	            case ParamTypes.Altitude:
	            case ParamTypes.Voltage:
	            case ParamTypes.G3:
	            case ParamTypes.MEASURED_FUEL:
	            case ParamTypes.FUEL_CALCULATED:
	            case ParamTypes.FUEL:
	            case ParamTypes.ANALOG_VOLTAGE:
	            case ParamTypes.ELECTRIC_CURRENT:
	            case ParamTypes.ROTATION:
	            case ParamTypes.PRESSURE:
	            case ParamTypes.MOVE:
	            case ParamTypes.DIRECTION:
	            case ParamTypes.COUNTER:
	                // The value must be a boxed Double; a boxed float or int fails the unbox. For
	                // example, 2.5 with negation gives -2.5.
	                paramData = new FloatParamData(paramType, valNegation ? -(Double)values[0] : (Double)values[0]);
	                break;
	
	            case ParamTypes.Int:
	            case ParamTypes.UInt:
	            case ParamTypes.LONG:
	            case ParamTypes.RFID:
	            case ParamTypes.NR_SATELITES:
	            case ParamTypes.GSM_LEVEL:
	                // Values must be boxed as Int64 exactly; a boxed Int32 fails the unbox and the
	                // method returns null.
	                paramData = new LongParamData(paramType, valNegation ? -(Int64)values[0] : (Int64)values[0]);
	                break;
	
	            // These input types are handled exactly like the integer group above, as an Int64
	            // that can be negated.
	            case ParamTypes.AnalogInput:
	            case ParamTypes.DigitalInput:
	            case ParamTypes.BinaryInput:
	                paramData = new LongParamData(paramType, valNegation ? -(Int64)values[0] : (Int64)values[0]);
	                break;

	            // Needs at least two values; with only one, the index fails and the method returns
	            // null. valNegation has no effect here.
	            case ParamTypes.Location:
	                // values[0] is latitude and values[1] longitude.
	                paramData = new LocationParamData(paramType, (Double)values[0], (Double)values[1]);
	                break;
	            }
            }
            catch (Exception)
            {
                return null;
            }

            return paramData;
        }
        
        public ParamTypes GetParamType() { return PType; }
        
        /// <summary>
        /// The base class returns null; each subclass overrides it to return its own value boxed.
        /// </summary>
        public virtual object GetValue()
        {
            return null;
        }


        
    }

    //содержит значение типа BOOL
    public class BoolParamData : ParamData
    {
        /// <summary>
        /// Readonly, unlike Value in FloatParamData and LongParamData, which can be reassigned
        /// after construction.
        /// </summary>
        public readonly bool Value;

        public BoolParamData(ParamTypes paramType, bool value)
            : base(paramType)
        {
            Value = value;
        }

        public override object GetValue()
        {
            return Value;
        }
    }

    //содержит значение типа FLOAT
    public class FloatParamData : ParamData
    {
        /// <summary>
        /// Public and writable, so a caller can replace the value after the object is created.
        /// </summary>
        public Double Value;

        public FloatParamData(ParamTypes paramType, Double value)
            : base(paramType)
        {
            Value = value;
        }

        public override object GetValue()
        {
            return Value;
        }
    }

    //содержит занчение типа int
    public class LongParamData : ParamData
    {
        /// <summary>
        /// Stored as Int64 for every integer-like type, including UInt and RFID.
        /// </summary>
        public Int64 Value;

        public LongParamData(ParamTypes paramType, Int64 value)
            : base(paramType)
        {
            Value = value;
        }

        public override object GetValue()
        {
            return Value;
        }
    }

    //содержит значение типа LOCATION
    public class LocationParamData : ParamData
    {
        public readonly Double ValueLat;
        public readonly Double ValueLon;


        public LocationParamData(ParamTypes paramType, Double valueLat, Double valueLon)
            : base(paramType)
        {
            ValueLat = valueLat;
            ValueLon = valueLon;
        }

        /// <summary>
        /// A new array is built on each call, so changing the returned array does not change
        /// ValueLat or ValueLon.
        /// </summary>
        public override object GetValue()
        {
            // Returned as a two-element array, latitude first.
            return new Double[]{ValueLat, ValueLon};
        }
    }


}
