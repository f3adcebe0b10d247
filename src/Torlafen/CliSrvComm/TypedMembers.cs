/*
 * Gives enum-typed properties to packet classes whose stored fields, prefixed S_, are plain ints.
 * Every getter casts the stored int to the enum, and every setter stores the enum's int value, so
 * the property and its field always hold the same number. The casts are unchecked C# conversions:
 * a field holding a number with no matching enum member reads back as that bare number instead of
 * throwing. ParamData uses the same casts through methods rather than a property, and its SetParam
 * overloads write the id and the type before handing the value on.
 */
using System;
using Torlafen.DataTypes;

namespace Torlafen.CliSrvComm
{
    // The members that name Torlafen.DataTypes enums; on the wire they are ints.

    public partial class CardFileMsgPacket
    {
        /// <summary>
        /// If S_CardFileID holds a number that CardFiles does not define, this getter returns that
        /// undefined value instead of raising an error. Callers that switch on it need a default
        /// branch.
        /// </summary>
        public Torlafen.DataTypes.CardFiles CardFileID { get { return (Torlafen.DataTypes.CardFiles)S_CardFileID; } set { S_CardFileID = (int)value; } }
        /// <summary>
        /// Assigning ModyfiType writes straight into S_ModyfiType, so a later read of either member
        /// sees the new number.
        /// </summary>
        public ModTypes ModyfiType { get { return (ModTypes)S_ModyfiType; } set { S_ModyfiType = (int)value; } }
    }

    public partial class AddUserPacket
    {
        public EUserRightLevel UserRights { get { return (EUserRightLevel)S_UserRights; } set { S_UserRights = (int)value; } }
    }

    public partial class ModUserPacket
    {
        public EUserRightLevel UserRights { get { return (EUserRightLevel)S_UserRights; } set { S_UserRights = (int)value; } }
    }

    public partial class DeviceChangePacket
    {
        public DeviceType DevType { get { return (DeviceType)S_DevType; } set { S_DevType = (int)value; } }
    }

    public partial class RecalcParamRequest
    {
        public DeviceType DevType { get { return (DeviceType)S_DevType; } set { S_DevType = (int)value; } }
    }

    public partial class DeviceInfo
    {
        public DeviceType DevType { get { return (DeviceType)S_DevType; } set { S_DevType = (int)value; } }
    }

    public partial class DevDataFilter
    {
        public DeviceType DevType { get { return (DeviceType)S_DevType; } set { S_DevType = (int)value; } }
    }

    public partial class SendDeviceDataRequest
    {
        public DeviceType DevType { get { return (DeviceType)S_DevType; } set { S_DevType = (int)value; } }
    }

    public partial class DeviceDataPacket
    {
        public DeviceType DevType { get { return (DeviceType)S_DevType; } set { S_DevType = (int)value; } }
    }

    public partial class SendDeviceDataInfo
    {
        public DeviceType DevType { get { return (DeviceType)S_DevType; } set { S_DevType = (int)value; } }
    }

    public partial class MOParamsDataChangeMsgPacket
    {
        public partial class ParamData
        {
            /// <summary>
            /// Exposes the ParamTypes view of S_ParamType through a method rather than a property.
            /// It uses the same unchecked cast as the properties above.
            /// </summary>
            public ParamTypes GetParamType()
            {
                return (ParamTypes)S_ParamType;
            }

            /// <summary>
            /// Writes S_ParamID and S_ParamType, then gives the single object value to SetValue.
            /// </summary>
            public void SetParam(int paramId, ParamTypes type, object value)
            {
                S_ParamID = paramId;
                S_ParamType = (int)type;
                SetValue(value);
            }

            /// <summary>
            /// Twin of the overload above for a pair of doubles. It writes the same id and type
            /// fields, then passes both numbers to SetPair.
            /// </summary>
            public void SetParam(int paramId, ParamTypes type, double value1, double value2)
            {
                S_ParamID = paramId;
                S_ParamType = (int)type;
                SetPair(value1, value2);
            }
        }
    }

    public partial class DeviceInfo
    {
        /// <summary>
        /// Second part of DeviceInfo: it sits beside the DevType property declared higher up and
        /// follows the same int-backed pattern.
        /// </summary>
        public DevErrorCause LastErrorCause { get { return (DevErrorCause)S_LastErrorCause; } set { S_LastErrorCause = (int)value; } }
    }

    public partial class AggregObjSatus
    {
        public AggregationModules AggregType { get { return (AggregationModules)S_AggregType; } set { S_AggregType = (int)value; } }
    }

    public partial class RecalcAggregPacket
    {
        public AggregationModules AggregType { get { return (AggregationModules)S_AggregType; } set { S_AggregType = (int)value; } }
    }
}
