/*
 * Holds the base of every packet and the packets of the session, client-message and MMC-upload
 * exchanges. Each packet class pairs the public S_ fields that carry its data with a static
 * ClassID and a Type naming its PacketType, so a receiver can dispatch on Type. Most requests have
 * a matching reply whose status enum is stored as an int and cast without range checks.
 * ExternalPacket keeps a received packet together with its owner object. The two exceptions mark a
 * closed peer and a packet kind the channel does not serve.
 */
using System;
using FentaTo.Communication;

namespace Torlafen.CliSrvComm
{
    /// <summary>
    /// A packet of the application server's own channels (ClientMsgSrv, DiagSrv, MMCSrv). Packets
    /// travel as FentaTo MsgBase messages: the S_* fields in declaration order, keyed by ClassID
    /// (0x0004xxxx); the properties the modules use read and write those fields.
    /// </summary>
    public abstract class NetPacket : MsgBase
    {
        /// <summary>
        /// Each concrete packet returns one fixed PacketType, so reading it needs no instance data.
        /// </summary>
        public abstract PacketType Type { get; }

        /// <summary>
        /// Returns only the concrete class name, such as "HelloPacket", and never any field values.
        /// </summary>
        public override string ToString()
        {
            return GetType().Name;
        }
    }

    /// <summary>A packet a client handed to its server module's queue, with the client it came from.</summary>
    public class ExternalPacket
    {
        /// <summary>
        /// Owner is an untyped object, and neither field is checked for null.
        /// </summary>
        public object Owner;
        public NetPacket Packet;

        public ExternalPacket(object owner, NetPacket packet)
        {
            Owner = owner;
            Packet = packet;
        }

        /// <summary>
        /// Reads through Packet, so a null Packet makes this getter throw NullReferenceException.
        /// </summary>
        public PacketType Type { get { return Packet.Type; } }
    }

    /// <summary>The peer closed the connection.</summary>
    public class ConnCloseException : Exception
    {
        public ConnCloseException(string msg) : base(msg) { }
    }

    /// <summary>A packet of a kind the channel does not serve.</summary>
    public class UknowPacketException : Exception
    {
        public UknowPacketException(string msg) : base(msg) { }
    }

    // ---------------- session ----------------

    public class RSAPublicKeyPacket : NetPacket
    {
        /// <summary>
        /// The client's public key has to arrive before a SymmetricKeyPacket can be built, because
        /// the session key is encrypted with it.
        /// </summary>
        public string S_RSAPublicKey;
        public static uint ClassID = 0x00040001;
        public override PacketType Type { get { return PacketType.RSAPublicKey; } }
        /// <summary>The client's RSA public key as XML (RSA.ToXmlString(false)).</summary>
        public string RSAPublicKey { get { return S_RSAPublicKey; } set { S_RSAPublicKey = value; } }
    }

    public class SymmetricKeyPacket : NetPacket
    {
        public byte[] S_Key;
        public byte[] S_IV;
        public static uint ClassID = 0x00040002;
        public override PacketType Type { get { return PacketType.SymmetricKey; } }
        /// <summary>The session's AES key, encrypted with the client's RSA key.</summary>
        public byte[] Key { get { return S_Key; } set { S_Key = value; } }
        public byte[] IV { get { return S_IV; } set { S_IV = value; } }
    }

    public class HelloPacket : NetPacket
    {
        /// <summary>
        /// Carries the same four fields as HelloPacketNew. The two differ only in ClassID and
        /// PacketType, which is how a receiver tells them apart.
        /// </summary>
        public string S_AppVersion;
        public string S_DBName;
        public string S_Login;
        public string S_LicenceKey;
        public static uint ClassID = 0x00040003;
        public override PacketType Type { get { return PacketType.Hello; } }
        public string AppVersion { get { return S_AppVersion; } set { S_AppVersion = value; } }
        public string DBName { get { return S_DBName; } set { S_DBName = value; } }
        public string Login { get { return S_Login; } set { S_Login = value; } }
        public string LicenceKey { get { return S_LicenceKey; } set { S_LicenceKey = value; } }
    }

    public class HelloPacketNew : NetPacket
    {
        public string S_AppVersion;
        public string S_DBName;
        public string S_Login;
        public string S_LicenceKey;
        public static uint ClassID = 0x00040004;
        public override PacketType Type { get { return PacketType.HelloNew; } }
        /// <summary>a.b.c.build; builds below 160 are refused.</summary>
        public string AppVersion { get { return S_AppVersion; } set { S_AppVersion = value; } }
        public string DBName { get { return S_DBName; } set { S_DBName = value; } }
        public string Login { get { return S_Login; } set { S_Login = value; } }
        public string LicenceKey { get { return S_LicenceKey; } set { S_LicenceKey = value; } }
    }

    public class HelloReplyNew : NetPacket
    {
        /// <summary>
        /// The server's version and the authorisation outcome come back together. Status casts the
        /// stored int without checking it.
        /// </summary>
        public uint S_Version;
        public int S_Status;
        public static uint ClassID = 0x00040005;
        public override PacketType Type { get { return PacketType.HelloReply; } }
        public uint Version { get { return S_Version; } set { S_Version = value; } }
        public AuthorizationStatus Status { get { return (AuthorizationStatus)S_Status; } set { S_Status = (int)value; } }
    }

    public class GetServerTimeReply : NetPacket
    {
        /// <summary>
        /// Stamped with the UTC clock when the object is created, not when it is sent. Readers take
        /// it from S_Time.
        /// </summary>
        public DateTime S_Time = DateTime.UtcNow;
        public static uint ClassID = 0x00040006;
        public override PacketType Type { get { return PacketType.GetServerTimeReply; } }
    }

    /// <summary>The server's clock, sent to every client every 15 s.</summary>
    public class ServerTimeMsgPacket : NetPacket
    {
        /// <summary>
        /// Defaults to the UTC time at creation; the Time setter can replace it before sending.
        /// </summary>
        public DateTime S_Time = DateTime.UtcNow;
        public static uint ClassID = 0x00040007;
        public override PacketType Type { get { return PacketType.ServerTime; } }
        public DateTime Time { get { return S_Time; } set { S_Time = value; } }
    }

    // ---------------- client messages (ClientMsgSrv) ----------------

    public partial class CardFileMsgPacket : NetPacket
    {
        public int S_CardFileID;
        public int S_ModyfiType;
        public int S_RecordID;
        public static uint ClassID = 0x00040010;
        public override PacketType Type { get { return PacketType.CardFileMsg; } }
        public int RecordID { get { return S_RecordID; } set { S_RecordID = value; } }
    }

    public class CardFileMsgReply : NetPacket
    {
        /// <summary>
        /// The outcome of a card-file message, stored as the int of CardFileMsgStatus.
        /// </summary>
        public int S_Status;
        public static uint ClassID = 0x00040011;
        public override PacketType Type { get { return PacketType.CardFileMsgReply; } }
        public CardFileMsgStatus Status { get { return (CardFileMsgStatus)S_Status; } set { S_Status = (int)value; } }
    }

    public partial class AddUserPacket : NetPacket
    {
        public int S_IdUser;
        public string S_Login;
        public string S_Password;
        public string S_UserName;
        public int S_UserRights;
        public int S_Grants;
        public static uint ClassID = 0x00040012;
        public override PacketType Type { get { return PacketType.AddUser; } }
        public int IdUser { get { return S_IdUser; } set { S_IdUser = value; } }
        public string Login { get { return S_Login; } set { S_Login = value; } }
        public string Password { get { return S_Password; } set { S_Password = value; } }
        public string UserName { get { return S_UserName; } set { S_UserName = value; } }
        public int Grants { get { return S_Grants; } set { S_Grants = value; } }
    }

    public class AddUserReply : NetPacket
    {
        /// <summary>
        /// Returns the new user's database id together with the outcome. DBErrorCode and
        /// ErrorString carry the database error details when adding fails.
        /// </summary>
        public int S_IdDbUser;
        public int S_Status;
        public int S_DBErrorCode;
        public string S_ErrorString;
        public static uint ClassID = 0x00040013;
        public override PacketType Type { get { return PacketType.AddUserReply; } }
        public int IdDbUser { get { return S_IdDbUser; } set { S_IdDbUser = value; } }
        public AddUserStatus Status { get { return (AddUserStatus)S_Status; } set { S_Status = (int)value; } }
        public AddUserDBErrorCodes DBErrorCode { get { return (AddUserDBErrorCodes)S_DBErrorCode; } set { S_DBErrorCode = (int)value; } }
        public string ErrorString { get { return S_ErrorString; } set { S_ErrorString = value; } }
    }

    public partial class ModUserPacket : NetPacket
    {
        public int S_IdDbUser;
        public string S_Login;
        public string S_Password;
        public string S_UserName;
        public int S_UserRights;
        public int S_Grants;
        public static uint ClassID = 0x00040014;
        public override PacketType Type { get { return PacketType.ModUser; } }
        public int IdDbUser { get { return S_IdDbUser; } set { S_IdDbUser = value; } }
        public string Login { get { return S_Login; } set { S_Login = value; } }
        public string Password { get { return S_Password; } set { S_Password = value; } }
        public string UserName { get { return S_UserName; } set { S_UserName = value; } }
        public int Grants { get { return S_Grants; } set { S_Grants = value; } }
    }

    public class ModUserReply : NetPacket
    {
        public int S_Status;
        public int S_DBErrorCode;
        public string S_ErrorString;
        public static uint ClassID = 0x00040015;
        public override PacketType Type { get { return PacketType.ModUserReply; } }
        public ModUserStatus Status { get { return (ModUserStatus)S_Status; } set { S_Status = (int)value; } }
        public ModUserDBErrorCodes DBErrorCode { get { return (ModUserDBErrorCodes)S_DBErrorCode; } set { S_DBErrorCode = (int)value; } }
        public string ErrorString { get { return S_ErrorString; } set { S_ErrorString = value; } }
    }

    public class DelUserPacket : NetPacket
    {
        public int S_IdDbUser;
        public static uint ClassID = 0x00040016;
        public override PacketType Type { get { return PacketType.DelUser; } }
        public int IdDbUser { get { return S_IdDbUser; } set { S_IdDbUser = value; } }
    }

    public class DelUserReply : NetPacket
    {
        public int S_Status;
        public int S_DBErrorCode;
        public string S_ErrorString;
        public static uint ClassID = 0x00040017;
        public override PacketType Type { get { return PacketType.DelUserReply; } }
        public DelUserStatus Status { get { return (DelUserStatus)S_Status; } set { S_Status = (int)value; } }
        public DelUserDBErrorCodes DBErrorCode { get { return (DelUserDBErrorCodes)S_DBErrorCode; } set { S_DBErrorCode = (int)value; } }
        public string ErrorString { get { return S_ErrorString; } set { S_ErrorString = value; } }
    }

    public partial class DeviceChangePacket : NetPacket
    {
        public int S_IdDevice;
        public int S_DevType;
        public static uint ClassID = 0x00040018;
        public override PacketType Type { get { return PacketType.DeviceType; } }
        public int IdDevice { get { return S_IdDevice; } set { S_IdDevice = value; } }
    }

    public class DeviceChangeReply : NetPacket
    {
        /// <summary>
        /// Starts true, so an unset reply reports the change as handled.
        /// </summary>
        public bool S_Status = true;
        public static uint ClassID = 0x00040019;
        public override PacketType Type { get { return PacketType.DeviceChangeReply; } }
        public bool Status { get { return S_Status; } set { S_Status = value; } }
    }

    public class EnableParamsViewPacket : NetPacket
    {
        public bool S_Enable;
        public static uint ClassID = 0x0004001A;
        public override PacketType Type { get { return PacketType.EnableParamsViewReq; } }
        public bool Enable { get { return S_Enable; } set { S_Enable = value; } }
    }

    public class EnableParamsViewReply : NetPacket
    {
        public static uint ClassID = 0x0004001B;
        public override PacketType Type { get { return PacketType.EnableParamsViewReply; } }
    }

    public partial class RecalcParamRequest : NetPacket
    {
        public int S_DevType;
        public string S_DevSerialNo;
        public int S_IdParam;
        public DateTime S_Beginning;
        public DateTime S_End;
        public static uint ClassID = 0x0004001C;
        public override PacketType Type { get { return PacketType.RecalcParamRequest; } }
        /// <summary>The serial as the device names it (DatabaseMgr reads it with GetSNFromString).</summary>
        public string DevSerialNo { get { return S_DevSerialNo; } set { S_DevSerialNo = value; } }
        public int IdParam { get { return S_IdParam; } set { S_IdParam = value; } }
        public DateTime Beginning { get { return S_Beginning; } set { S_Beginning = value; } }
        public DateTime End { get { return S_End; } set { S_End = value; } }
    }

    public class RecalcParamReply : NetPacket
    {
        public static uint ClassID = 0x0004001D;
        public override PacketType Type { get { return PacketType.RecalcParamReply; } }
    }

    public class UserSMSReq : NetPacket
    {
        public int S_SMSID;
        public DateTime S_SendTime;
        public string S_Phone;
        public string S_Message;
        public static uint ClassID = 0x0004001E;
        public override PacketType Type { get { return PacketType.UserSMSReq; } }
        public int SMSID { get { return S_SMSID; } set { S_SMSID = value; } }
        public DateTime SendTime { get { return S_SendTime; } set { S_SendTime = value; } }
        public string Phone { get { return S_Phone; } set { S_Phone = value; } }
        public string Message { get { return S_Message; } set { S_Message = value; } }
    }

    public class UserSMSReply : NetPacket
    {
        public bool S_Status;
        public static uint ClassID = 0x0004001F;
        public override PacketType Type { get { return PacketType.UserSMSReply; } }
        public bool Status { get { return S_Status; } set { S_Status = value; } }
    }

    /// <summary>The SMS gateway's state of a user's SMS.</summary>
    public class UserSMSSConfirmMsg : NetPacket
    {
        public int S_SMSID;
        public byte S_State;
        public static uint ClassID = 0x00040020;
        public override PacketType Type { get { return PacketType.UserSMSConfirm; } }

        public UserSMSSConfirmMsg() { }
        /// <summary>
        /// Takes the state first and the SMS id second, the reverse of the field order.
        /// </summary>
        public UserSMSSConfirmMsg(byte state, int idSMS) { S_State = state; S_SMSID = idSMS; }

        public int SMSID { get { return S_SMSID; } set { S_SMSID = value; } }
        public byte State { get { return S_State; } set { S_State = value; } }
    }

    /// <summary>An SMS answer for a user.</summary>
    public class UserSMSReplyMsg : NetPacket
    {
        public int S_ForIdUser;
        public string S_Sender;
        public string S_Msg;
        public static uint ClassID = 0x00040021;
        public override PacketType Type { get { return PacketType.UserSMSReplyMsg; } }
        public int ForIdUser { get { return S_ForIdUser; } set { S_ForIdUser = value; } }
        public string Sender { get { return S_Sender; } set { S_Sender = value; } }
        public string Msg { get { return S_Msg; } set { S_Msg = value; } }
    }

    public class NewNoticeReq : NetPacket
    {
        public int S_NotificationID;
        public int S_MeasureObjectID;
        public DateTime S_CreationTime;
        public int S_Period;
        public byte S_State;
        public byte S_NotifiType;
        /// <summary>
        /// Free-form parameters of the notice, carried as one string.
        /// </summary>
        public string S_Params;
        public static uint ClassID = 0x00040022;
        public override PacketType Type { get { return PacketType.NewNoticeReq; } }
        public int NotificationID { get { return S_NotificationID; } set { S_NotificationID = value; } }
        public int MeasureObjectID { get { return S_MeasureObjectID; } set { S_MeasureObjectID = value; } }
        public DateTime CreationTime { get { return S_CreationTime; } set { S_CreationTime = value; } }
        public int Period { get { return S_Period; } set { S_Period = value; } }
        public byte State { get { return S_State; } set { S_State = value; } }
        public byte NotifiType { get { return S_NotifiType; } set { S_NotifiType = value; } }
        public string Params { get { return S_Params; } set { S_Params = value; } }

        /// <summary>The notice's recipients, as the client's MSG_NewNotice2Req carries them.</summary>
        public MsgList<Shared.Communication3.MSG_NoticeRecipient2> S_Recipients = new MsgList<Shared.Communication3.MSG_NoticeRecipient2>();

        /// <summary>
        /// Builds a new list on every read by copying each recipient's fields into a
        /// NoticeRecipient. A null S_Recipients gives an empty list, and editing the returned list
        /// changes nothing in the packet. With no setter, recipients are added through S_Recipients
        /// itself.
        /// </summary>
        public System.Collections.Generic.List<Torlafen.DataTypes.NoticeRecipient> Recipients
        {
            get
            {
                var list = new System.Collections.Generic.List<Torlafen.DataTypes.NoticeRecipient>();
                if (S_Recipients != null)
                    foreach (Shared.Communication3.MSG_NoticeRecipient2 r in S_Recipients)
                        list.Add(new Torlafen.DataTypes.NoticeRecipient { IdRecipient = r.S_IdRecipient, MsgType = r.S_MsgType, CellPhone = r.S_CellPhone, Mail = r.S_Mail, IDPerson = r.S_IDPerson });
                return list;
            }
        }
    }

    public class NewNoticeReply : NetPacket
    {
        public bool S_Status;
        public static uint ClassID = 0x00040023;
        public override PacketType Type { get { return PacketType.NewNoticeReply; } }
        public bool Status { get { return S_Status; } set { S_Status = value; } }
    }

    public class DelNoticeReq : NetPacket
    {
        public int S_MeasureObjectID;
        public int S_NotificationID;
        public static uint ClassID = 0x00040024;
        public override PacketType Type { get { return PacketType.DelNoticeReq; } }
        public int MeasureObjectID { get { return S_MeasureObjectID; } set { S_MeasureObjectID = value; } }
        public int NotificationID { get { return S_NotificationID; } set { S_NotificationID = value; } }
    }

    public class DelNoticeReply : NetPacket
    {
        public bool S_Status;
        public static uint ClassID = 0x00040025;
        public override PacketType Type { get { return PacketType.DelNoticeReply; } }
        public bool Status { get { return S_Status; } set { S_Status = value; } }
    }

    /// <summary>Parameters of measured objects whose configuration changed (ids).</summary>
    public class MOParamsChangeMsgPacket : NetPacket
    {
        public byte[] S_MOParams;
        public static uint ClassID = 0x00040026;
        public override PacketType Type { get { return PacketType.MOParamsChange; } }

        /// <summary>
        /// Holds each id in a 4-byte slot. The getter returns a fresh list, so Add on it does not
        /// reach the packet; assign the whole list instead.
        /// </summary>
        public System.Collections.Generic.List<int> MOParams
        {
            get
            {
                var list = new System.Collections.Generic.List<int>();
                // Reads only whole 4-byte slots with BitConverter, so 10 bytes give two ids and
                // the last two bytes are ignored. A null array reads as an empty list, not null.
                if (S_MOParams != null)
                    for (int i = 0; i + 4 <= S_MOParams.Length; i += 4)
                        list.Add(BitConverter.ToInt32(S_MOParams, i));
                return list;
            }
            set
            {
                // Assigning null stores null. Otherwise BitConverterEx writes each id at offset
                // i*4.
                if (value == null) { S_MOParams = null; return; }
                S_MOParams = new byte[value.Count * 4];
                for (int i = 0; i < value.Count; i++)
                    BitConverterEx.GetBytes(value[i], S_MOParams, i * 4);
            }
        }
    }

    /// <summary>An MMC file of a database was parsed (name without path and extension).</summary>
    public class MMCMsgPacket : NetPacket
    {
        public string S_FileName;
        public static uint ClassID = 0x00040027;
        public override PacketType Type { get { return PacketType.MMCMsg; } }
        public string FileName { get { return S_FileName; } set { S_FileName = value; } }
    }

    // ---------------- MMC upload (MMCSrv) ----------------

    public class InitMMCPacket : NetPacket
    {
        public string S_FileName;
        public long S_FileSize;
        public byte[] S_Header;
        public static uint ClassID = 0x00040030;
        public override PacketType Type { get { return PacketType.MMCInit; } }
        public string FileName { get { return S_FileName; } set { S_FileName = value; } }
        public long FileSize { get { return S_FileSize; } set { S_FileSize = value; } }
        /// <summary>The first 1024 bytes of the file.</summary>
        public byte[] Header { get { return S_Header; } set { S_Header = value; } }
    }

    public class InitMMCReply : NetPacket
    {
        /// <summary>
        /// Each MMC step answers with its own status enum (InitMMCStatus, DataMMCStatus,
        /// EndMMCStatus), stored as an int.
        /// </summary>
        public int S_Status;
        public static uint ClassID = 0x00040031;
        public override PacketType Type { get { return PacketType.MMCInitReply; } }
        public InitMMCStatus Status { get { return (InitMMCStatus)S_Status; } set { S_Status = (int)value; } }
    }

    public class DataMMCPacket : NetPacket
    {
        /// <summary>
        /// Position and length travel as fields of their own beside the Data bytes and the
        /// Compressed flag; nothing here derives one from another.
        /// </summary>
        public long S_DataPos;
        public int S_DataLen;
        public bool S_Compressed;
        public byte[] S_Data;
        public static uint ClassID = 0x00040032;
        public override PacketType Type { get { return PacketType.MMCData; } }
        public long DataPos { get { return S_DataPos; } set { S_DataPos = value; } }
        public int DataLen { get { return S_DataLen; } set { S_DataLen = value; } }
        public bool Compressed { get { return S_Compressed; } set { S_Compressed = value; } }
        public byte[] Data { get { return S_Data; } set { S_Data = value; } }
    }

    public class DataMMCReply : NetPacket
    {
        public int S_Status;
        public static uint ClassID = 0x00040033;
        public override PacketType Type { get { return PacketType.MMCDataReply; } }
        public DataMMCStatus Status { get { return (DataMMCStatus)S_Status; } set { S_Status = (int)value; } }
    }

    public class EndMMCPacket : NetPacket
    {
        /// <summary>
        /// The end packet carries a file size of its own, as InitMMCPacket does.
        /// </summary>
        public long S_FileSize;
        public static uint ClassID = 0x00040034;
        public override PacketType Type { get { return PacketType.MMCEnd; } }
        public long FileSize { get { return S_FileSize; } set { S_FileSize = value; } }
    }

    public class EndMMCReply : NetPacket
    {
        public int S_Status;
        public static uint ClassID = 0x00040035;
        public override PacketType Type { get { return PacketType.MMCEndReply; } }
        public EndMMCStatus Status { get { return (EndMMCStatus)S_Status; } set { S_Status = (int)value; } }
    }
}
