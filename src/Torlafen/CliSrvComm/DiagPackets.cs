/*
 * Defines the messages of the diagnostic channel and the parameter feed. These are status records
 * for device connections and aggregation objects, the filter for archived frames, parameter-value
 * packets, and the requests, replies and lists of the diagnostic server. Every type keeps its data
 * in public S_ fields and puts typed properties over them. Enum properties cast to and from the
 * stored int without range checks, and list properties wrap an assigned List in a MsgList. Most
 * replies carry an accepted or status flag that starts true until the sender clears it.
 */
using System;
using System.Collections.Generic;
using FentaTo.Communication;

namespace Torlafen.CliSrvComm
{
    /// <summary>State of one device connection as the device modules report it (Msg.DevInfo) and DiagSrv sends it.</summary>
    public partial class DeviceInfo : MsgBase
    {
        /// <summary>
        /// The names pair inactive or active with off or on: 0 and 1 are inactive, 2 and 3 active,
        /// even values off and odd values on.
        /// </summary>
        public enum DevState { InactiveOff = 0, InactiveOn = 1, ActiveOff = 2, ActiveOn = 3 }

        public int S_DevType;
        public ulong S_SerialNumber;
        public string S_DBName;
        public int S_Status;
        public long S_RemoteAddr;
        public int S_RemotePort;
        /// <summary>
        /// These times are plain DateTime fields, so one that was never set holds
        /// DateTime.MinValue.
        /// </summary>
        public DateTime S_ConnectedTime;
        public DateTime S_DisconnectedTime;
        public DateTime S_LastReceivingTime;
        public DateTime S_LastRecordTime;
        public int S_LastRecordType;
        public DateTime S_LastAlarmsTime;
        public long S_Alarms;
        public DateTime S_LastErrorTime;
        public int S_LastErrorCause;
        public string S_ErrorMsg;
        /// <summary>
        /// ClassID is static, so it is no per-message data; it keys this message type, and each
        /// type needs its own value.
        /// </summary>
        public static uint ClassID = 0x00040101;

        public ulong SerialNumber { get { return S_SerialNumber; } set { S_SerialNumber = value; } }
        public string DBName { get { return S_DBName; } set { S_DBName = value; } }
        /// <summary>
        /// Casts the stored int both ways without checking that it lies in 0–3, so an unknown value
        /// reads back as an unnamed DevState.
        /// </summary>
        public DevState Status { get { return (DevState)S_Status; } set { S_Status = (int)value; } }
        public long RemoteAddr { get { return S_RemoteAddr; } set { S_RemoteAddr = value; } }
        public int RemotePort { get { return S_RemotePort; } set { S_RemotePort = value; } }
        public DateTime ConnectedTime { get { return S_ConnectedTime; } set { S_ConnectedTime = value; } }
        public DateTime DisconnectedTime { get { return S_DisconnectedTime; } set { S_DisconnectedTime = value; } }
        public DateTime LastReceivingTime { get { return S_LastReceivingTime; } set { S_LastReceivingTime = value; } }
        public DateTime LastRecordTime { get { return S_LastRecordTime; } set { S_LastRecordTime = value; } }
        public int LastRecordType { get { return S_LastRecordType; } set { S_LastRecordType = value; } }
        public DateTime LastAlarmsTime { get { return S_LastAlarmsTime; } set { S_LastAlarmsTime = value; } }
        public long Alarms { get { return S_Alarms; } set { S_Alarms = value; } }
        public DateTime LastErrorTime { get { return S_LastErrorTime; } set { S_LastErrorTime = value; } }
        public string ErrorMsg { get { return S_ErrorMsg; } set { S_ErrorMsg = value; } }
    }

    /// <summary>Which archived frames a diagnostic client asks for.</summary>
    public partial class DevDataFilter : MsgBase
    {
        public enum FilterBy { None = 0, SerialNo = 1, BY_DATE = 2 }

        public int S_DevType;
        public int S_FilterType;
        /// <summary>
        /// The serial is text here, unlike the numeric serial of DeviceInfo and of the device data
        /// packets.
        /// </summary>
        public string S_SerialNo;
        public DateTime S_RangeFrom;
        public DateTime S_RangeTo;
        public DateTime S_BeginTime;
        public static uint ClassID = 0x00040102;

        /// <summary>
        /// The filter kind is stored as an int; a value outside the enum passes through unchanged.
        /// </summary>
        public FilterBy FilterType { get { return (FilterBy)S_FilterType; } set { S_FilterType = (int)value; } }
        public string SerialNo { get { return S_SerialNo; } set { S_SerialNo = value; } }
        public DateTime RangeFrom { get { return S_RangeFrom; } set { S_RangeFrom = value; } }
        public DateTime RangeTo { get { return S_RangeTo; } set { S_RangeTo = value; } }
        /// <summary>When the server began the request (for the time it took).</summary>
        public DateTime BeginTime { get { return S_BeginTime; } set { S_BeginTime = value; } }
    }

    /// <summary>State of one aggregation object (GetStatus of the aggregation blocks).</summary>
    public partial class AggregObjSatus : MsgBase
    {
        public int S_AggregType;
        public string S_BaseName;
        public int S_AggregID;
        public int S_IdMeasureObject;
        public int S_IdParameter;
        public bool S_Off;
        public DateTime S_StartTime;
        public DateTime S_StopTime;
        public DateTime S_LastRecordTime;
        public int S_AggCount;
        public static uint ClassID = 0x00040103;

        public string BaseName { get { return S_BaseName; } set { S_BaseName = value; } }
        public int AggregID { get { return S_AggregID; } set { S_AggregID = value; } }
        public int IdMeasureObject { get { return S_IdMeasureObject; } set { S_IdMeasureObject = value; } }
        public int IdParameter { get { return S_IdParameter; } set { S_IdParameter = value; } }
        public bool Off { get { return S_Off; } set { S_Off = value; } }
        public DateTime StartTime { get { return S_StartTime; } set { S_StartTime = value; } }
        public DateTime StopTime { get { return S_StopTime; } set { S_StopTime = value; } }
        public DateTime LastRecordTime { get { return S_LastRecordTime; } set { S_LastRecordTime = value; } }
        public int AggCount { get { return S_AggCount; } set { S_AggCount = value; } }
    }

    /// <summary>New parameter values of measured objects (DatabaseMgr → aggregation, alerts, clients).</summary>
    public partial class MOParamsDataChangeMsgPacket : NetPacket
    {
        /// <summary>
        /// One value: a bool, a double, a long or a pair of doubles (a position), as
        /// GetParam(0) hands it back.
        /// </summary>
        public partial class ParamData : MsgBase
        {
            /// <summary>
            /// Tags for S_Kind. Only the value fields of the current kind are meaningful, and kind
            /// 0, as in a fresh instance, means no value is set.
            /// </summary>
            const byte KindBool = 1, KindDouble = 2, KindLong = 3, KindPair = 4;

            public int S_ParamID;
            public int S_ParamType;
            public byte S_Kind;
            public bool S_BValue;
            public double S_DValue1;
            public double S_DValue2;
            public long S_LValue;
            public static uint ClassID = 0x00040104;

            public int GetParamID()
            {
                return S_ParamID;
            }

            /// <summary>
            /// Returns the value boxed by kind: a bool, a double, a long, or a new two-element
            /// double array for a pair. Any other kind gives null.
            /// </summary>
            public object GetParam(int index)
            {
                switch (S_Kind)
                {
                    case KindBool: return S_BValue;
                    case KindDouble: return S_DValue1;
                    case KindLong: return S_LValue;
                    case KindPair: return new double[] { S_DValue1, S_DValue2 };
                }
                return null;
            }

            /// <summary>
            /// Chooses the kind from the runtime type. A float widens to double and an int to long.
            /// A double array needs at least two items, and only the first two are kept. Anything
            /// else, null included, throws ArgumentException naming the type.
            /// </summary>
            void SetValue(object value)
            {
                if (value is bool) { S_Kind = KindBool; S_BValue = (bool)value; }
                else if (value is double) { S_Kind = KindDouble; S_DValue1 = (double)value; }
                else if (value is float) { S_Kind = KindDouble; S_DValue1 = (float)value; }
                else if (value is long) { S_Kind = KindLong; S_LValue = (long)value; }
                else if (value is int) { S_Kind = KindLong; S_LValue = (int)value; }
                else if (value is double[] && ((double[])value).Length >= 2)
                {
                    S_Kind = KindPair;
                    S_DValue1 = ((double[])value)[0];
                    S_DValue2 = ((double[])value)[1];
                }
                else
                    throw new ArgumentException("Unsupported parameter value: " + (value == null ? "null" : value.GetType().Name));
            }

            /// <summary>
            /// Stores a pair directly, without the type checks that SetValue makes.
            /// </summary>
            void SetPair(double v1, double v2)
            {
                S_Kind = KindPair;
                S_DValue1 = v1;
                S_DValue2 = v2;
            }

            /// <summary>
            /// A pair prints as its two numbers joined by a semicolon, in the current culture. For
            /// example, 52.1 and 21.0 show as "52.1;21".
            /// </summary>
            public override string ToString()
            {
                object v = GetParam(0);
                if (v is double[])
                    v = ((double[])v)[0] + ";" + ((double[])v)[1];
                return string.Format("Param {0} type {1} = {2}", S_ParamID, S_ParamType, v);
            }
        }

        public DateTime S_Time;
        public MsgList<ParamData> S_MOParamData;
        public static uint ClassID = 0x00040105;
        public override PacketType Type { get { return PacketType.MOParamsDataChange; } }

        public DateTime Time { get { return S_Time; } set { S_Time = value; } }
        public List<ParamData> MOParamData
        {
            get { return S_MOParamData; }
            // Assigning null clears the list; any other list is wrapped in a MsgList, the S_ field
            // that travels.
            set { S_MOParamData = value == null ? null : new MsgList<ParamData>(value); }
        }
    }

    /// <summary>Last positions of a database's objects, sent to a client after its Hello.</summary>
    public class MOTimeParamChangeListMsgPacket : NetPacket
    {
        public class TimeParamData : MsgBase
        {
            /// <summary>
            /// Pairs one parameter value with a time.
            /// </summary>
            public DateTime S_Time;
            public MOParamsDataChangeMsgPacket.ParamData S_Param;
            public static uint ClassID = 0x00040106;

            public TimeParamData() { }

            public TimeParamData(MOParamsDataChangeMsgPacket.ParamData param, DateTime time)
            {
                S_Param = param;
                S_Time = time;
            }
        }

        public MsgList<TimeParamData> S_MOTimeParamData;
        public static uint ClassID = 0x00040107;
        public override PacketType Type { get { return PacketType.MOTimeParamChangeList; } }

        public List<TimeParamData> MOTimeParamData
        {
            get { return S_MOTimeParamData; }
            // Null clears the list; any other list is wrapped in a MsgList, as in
            // MOParamsDataChangeMsgPacket.
            set { S_MOTimeParamData = value == null ? null : new MsgList<TimeParamData>(value); }
        }
    }

    // ---------------- diagnostics (DiagSrv) ----------------

    public class EnableViewReq : NetPacket
    {
        public int S_ViewType;
        public bool S_Enable;
        public byte[] S_Params;
        public static uint ClassID = 0x00040110;
        public override PacketType Type { get { return PacketType.cEnableView; } }
        public ViewType EnablingViewType { get { return (ViewType)S_ViewType; } set { S_ViewType = (int)value; } }
        public bool Enable { get { return S_Enable; } set { S_Enable = value; } }

        /// <summary>
        /// Packs the longs into S_Params as consecutive 8-byte slots. The getter builds a new array
        /// on every read, so changing its items changes nothing in the packet; assign a whole array
        /// instead.
        /// </summary>
        public long[] Params
        {
            get
            {
                // Reads each slot with BitConverter in the machine's byte order and drops a
                // trailing fragment, so 20 bytes give 2 values.
                if (S_Params == null) return null;
                long[] p = new long[S_Params.Length / 8];
                for (int i = 0; i < p.Length; i++)
                    p[i] = BitConverter.ToInt64(S_Params, i * 8);
                return p;
            }
            set
            {
                // A null array clears the bytes. Otherwise BitConverterEx writes each value into
                // its slot at offset i*8.
                if (value == null) { S_Params = null; return; }
                S_Params = new byte[value.Length * 8];
                for (int i = 0; i < value.Length; i++)
                    BitConverterEx.GetBytes(value[i], S_Params, i * 8);
            }
        }
    }

    public class EnableViewRep : NetPacket
    {
        /// <summary>
        /// A reply counts as accepted unless the sender clears this flag; the other Accepted
        /// replies below start the same way.
        /// </summary>
        public bool S_Accepted = true;
        public static uint ClassID = 0x00040111;
        public override PacketType Type { get { return PacketType.cEnableViewReply; } }
        public bool Accepted { get { return S_Accepted; } set { S_Accepted = value; } }
    }

    public class GetAggregStatusReply : NetPacket
    {
        public bool S_Accepted = true;
        public static uint ClassID = 0x00040112;
        public override PacketType Type { get { return PacketType.cGetAggregStatusReply; } }
        public bool Accepted { get { return S_Accepted; } set { S_Accepted = value; } }
    }

    public partial class RecalcAggregPacket : NetPacket
    {
        public int S_AggregType;
        public string S_BaseName;
        public int S_AggregID;
        public DateTime S_RecalcDate;
        public int S_IdDBUser;
        public static uint ClassID = 0x00040113;
        public override PacketType Type { get { return PacketType.cRecalcAggreg; } }
        public string BaseName { get { return S_BaseName; } set { S_BaseName = value; } }
        public int AggregID { get { return S_AggregID; } set { S_AggregID = value; } }
        public DateTime RecalcDate { get { return S_RecalcDate; } set { S_RecalcDate = value; } }
        public int IdDBUser { get { return S_IdDBUser; } set { S_IdDBUser = value; } }
    }

    public class RecalcAggregReply : NetPacket
    {
        public bool S_Accepted = true;
        public static uint ClassID = 0x00040114;
        public override PacketType Type { get { return PacketType.cRecalcAggregReply; } }
        public bool Accepted { get { return S_Accepted; } set { S_Accepted = value; } }
    }

    public class GetDevDataPacket : NetPacket
    {
        /// <summary>
        /// The same filter type comes back inside DeviceFramesPacket alongside the frame bytes.
        /// </summary>
        public DevDataFilter S_Filter;
        public static uint ClassID = 0x00040115;
        public override PacketType Type { get { return PacketType.cGetDevData; } }
        public DevDataFilter Filter { get { return S_Filter; } set { S_Filter = value; } }
    }

    public class GetDevDataReply : NetPacket
    {
        public bool S_Accepted = true;
        public static uint ClassID = 0x00040116;
        public override PacketType Type { get { return PacketType.cGetDevDataReply; } }
        public bool Accepted { get { return S_Accepted; } set { S_Accepted = value; } }
    }

    public partial class SendDeviceDataRequest : NetPacket
    {
        public int S_DevType;
        public ulong S_SerialNo;
        public int S_DataId;
        public byte[] S_DataBin;
        public static uint ClassID = 0x00040117;
        public override PacketType Type { get { return PacketType.cSendDeviceData; } }
        public ulong SerialNo { get { return S_SerialNo; } set { S_SerialNo = value; } }
        public int DataId { get { return S_DataId; } set { S_DataId = value; } }
        public byte[] DataBin { get { return S_DataBin; } set { S_DataBin = value; } }
    }

    public class SendDeviceDataReply : NetPacket
    {
        /// <summary>
        /// Status starts true, so a reply that was never set reports success.
        /// </summary>
        public bool S_Status = true;
        public static uint ClassID = 0x00040118;
        public override PacketType Type { get { return PacketType.cSendDeviceDataReply; } }
        public bool Status { get { return S_Status; } set { S_Status = value; } }
    }

    /// <summary>Asks for the device lists (every device module answers with a DeviceInfoLstPacket).</summary>
    public class DeviceInfoLstReq : NetPacket
    {
        public static uint ClassID = 0x00040122;
        public override PacketType Type { get { return PacketType.cGetDeviceInfoLst; } }
    }

    public class DeviceInfoLstRep : NetPacket
    {
        public static uint ClassID = 0x00040119;
        public override PacketType Type { get { return PacketType.cGetDeviceInfoLstReply; } }
    }

    public class DeviceInfoDBFilterReq : NetPacket
    {
        public string S_DBName;
        public static uint ClassID = 0x0004011A;
        public override PacketType Type { get { return PacketType.cDeviceInfoDBFilter; } }
        public string DBName { get { return S_DBName; } set { S_DBName = value; } }
    }

    public class DeviceInfoDBFilterReply : NetPacket
    {
        /// <summary>
        /// Unlike the other replies, Status here starts false until it is set.
        /// </summary>
        public bool S_Status;
        public static uint ClassID = 0x0004011B;
        public override PacketType Type { get { return PacketType.cDeviceInfoDBFilterReply; } }
        public bool Status { get { return S_Status; } set { S_Status = value; } }
    }

    public class DeviceInfoLstPacket : NetPacket
    {
        public MsgList<DeviceInfo> S_DevList;
        public static uint ClassID = 0x0004011C;
        public override PacketType Type { get { return PacketType.cDeviceInfoLst; } }
        public List<DeviceInfo> DevList
        {
            get { return S_DevList; }
            set { S_DevList = value == null ? null : new MsgList<DeviceInfo>(value); }
        }
    }

    public partial class DeviceDataPacket : NetPacket
    {
        public int S_DevType;
        public ulong S_SerialNr;
        public byte[] S_DeviceData;
        public static uint ClassID = 0x0004011D;
        public override PacketType Type { get { return PacketType.cDeviceData; } }
        public ulong SerialNr { get { return S_SerialNr; } set { S_SerialNr = value; } }
        public byte[] DeviceData { get { return S_DeviceData; } set { S_DeviceData = value; } }
    }

    /// <summary>Archived frames (IFrame.ToStream one after the other) answering a DevDataFilter.</summary>
    public class DeviceFramesPacket : NetPacket
    {
        public DevDataFilter S_Filter;
        public byte[] S_Data;
        public static uint ClassID = 0x0004011E;
        public override PacketType Type { get { return PacketType.cDeviceFrames; } }
        public DevDataFilter Filter { get { return S_Filter; } set { S_Filter = value; } }
        public byte[] Data { get { return S_Data; } set { S_Data = value; } }
    }

    public class AggregStatusLstPacket : NetPacket
    {
        /// <summary>
        /// Carries every aggregation status in one packet; AggregStatusMsgPacket below carries a
        /// single one.
        /// </summary>
        public MsgList<AggregObjSatus> S_AggList;
        public static uint ClassID = 0x0004011F;
        public override PacketType Type { get { return PacketType.cAggregStatusLst; } }
        public List<AggregObjSatus> AggList
        {
            get { return S_AggList; }
            set { S_AggList = value == null ? null : new MsgList<AggregObjSatus>(value); }
        }
    }

    public class AggregStatusMsgPacket : NetPacket
    {
        /// <summary>
        /// One aggregation object's status, sent on its own.
        /// </summary>
        public AggregObjSatus S_AggregStatus;
        public static uint ClassID = 0x00040120;
        public override PacketType Type { get { return PacketType.cAggregStatus; } }
        public AggregObjSatus AggregStatus { get { return S_AggregStatus; } set { S_AggregStatus = value; } }
    }

    public partial class SendDeviceDataInfo : NetPacket
    {
        public int S_DevType;
        public ulong S_SerialNo;
        public int S_DataId;
        public bool S_Sended;
        public static uint ClassID = 0x00040121;
        public override PacketType Type { get { return PacketType.cSendDeviceDataInfo; } }
        public ulong SerialNo { get { return S_SerialNo; } set { S_SerialNo = value; } }
        public int DataId { get { return S_DataId; } set { S_DataId = value; } }
        public bool Sended { get { return S_Sended; } set { S_Sended = value; } }
    }
}
