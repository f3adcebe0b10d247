using System;
using FentaTo.Communication;

namespace Shared.Communication3
{
    // Messages between the client (ClientConn2) and the application server's client channel.
    // Fields named S_* travel on the wire (MsgBase serialises them in declaration order); the
    // ClassID keys the class on both sides.

    /// <summary>
    /// Tells the server (and through it the other clients) that a record of a card file was
    /// added, modified or deleted. S_Token is the sender's AGS.ApplicationToken, so the sender can
    /// recognise its own change.
    /// </summary>
    public partial class MSG_CardFileMsgPacket : MsgBase
    {
        public int S_CardFileID;
        public int S_ModyfiType;
        public int S_RecordID;
        public long S_Token;
        public int S_Free1;
        public int S_Free2;
        public static uint ClassID = 0x00030001;

        public MSG_CardFileMsgPacket() { }
    }

    public class MSG_CardFileMsgReply : MsgBase
    {
        public bool S_Status;
        public static uint ClassID = 0x00030002;
    }

    /// <summary>A device's configuration changed: the server reloads its cache of that device.</summary>
    public partial class MSG_DeviceChangePacket : MsgBase
    {
        public int S_IdDevice;
        public int S_DevType;
        public static uint ClassID = 0x00030003;

        public MSG_DeviceChangePacket() { }
    }

    public class MSG_DeviceChangeReply : MsgBase
    {
        public bool S_Status;
        public static uint ClassID = 0x00030004;
    }

    /// <summary>Asks the server to read the tachograph data of a vehicle (S_IdMo) or a driver (S_IdWorker) again; -1 = not given.</summary>
    public class MSG_RefreshTachoInfo : MsgBase
    {
        public int S_IdMo;
        public int S_IdWorker;
        public static uint ClassID = 0x00030005;
    }

    public partial class MSG_AddUserPacket : MsgBase
    {
        public string S_Login;
        public string S_UserName;
        public string S_Password;
        public ushort S_UserRights;
        /// <summary>Worker joined to the login; 0 when none.</summary>
        public int S_IdUser;
        public int S_Grants;
        public static uint ClassID = 0x00030006;

        public MSG_AddUserPacket() { }
    }

    public class MSG_AddUserReply : MsgBase
    {
        public int S_Status;
        public int S_DBErrorCode;
        public string S_ErrorString;
        public int S_IdDbUser;
        public static uint ClassID = 0x00030007;

        public AddUserStatus Status { get { return (AddUserStatus)S_Status; } set { S_Status = (int)value; } }
        public AddUserDBErrorCodes DBErrorCode { get { return (AddUserDBErrorCodes)S_DBErrorCode; } set { S_DBErrorCode = (int)value; } }

        public bool RequestAccepted()
        {
            return Status == AddUserStatus.Ok;
        }
    }

    public partial class MSG_ModUserPacket : MsgBase
    {
        public string S_Login;
        public string S_UserName;
        public string S_Password;
        public ushort S_UserRights;
        public int S_IdDbUser;
        public int S_Grants;
        public static uint ClassID = 0x00030008;

        public MSG_ModUserPacket() { }
    }

    public class MSG_ModUserReply : MsgBase
    {
        public int S_Status;
        public int S_DBErrorCode;
        public string S_ErrorString;
        public int S_IdDbUser;
        public static uint ClassID = 0x00030009;

        public ModUserStatus Status { get { return (ModUserStatus)S_Status; } set { S_Status = (int)value; } }
        public ModUserDBErrorCodes DBErrorCode { get { return (ModUserDBErrorCodes)S_DBErrorCode; } set { S_DBErrorCode = (int)value; } }

        public bool RequestAccepted()
        {
            return Status == ModUserStatus.Ok;
        }
    }

    /// <summary>Switches sending of live parameter changes to this client on or off.</summary>
    public class MSG_EnableParamsViewPacket : MsgBase
    {
        public bool S_Enable;
        public static uint ClassID = 0x0003000A;
    }

    public class MSG_UserSMSReq : MsgBase
    {
        public int S_SMSID;
        public DateTime S_SendTime;
        public string S_Phone;
        public string S_Message;
        public static uint ClassID = 0x0003000B;
    }

    public class MSG_UserSMSReply : MsgBase
    {
        public bool S_Status;
        public static uint ClassID = 0x0003000C;
    }

    /// <summary>The SMS gateway's confirmation of a user's SMS.</summary>
    public class MSG_UserSMSSConfirmMsg : MsgBase
    {
        public int S_SMSID;
        public byte S_SendStatus;
        public static uint ClassID = 0x0003000D;
    }

    /// <summary>An SMS that came back to a user.</summary>
    public class MSG_UserSMSReplyMsg : MsgBase
    {
        public int S_ForIdUser;
        public string S_Sender;
        public string S_Msg;
        public static uint ClassID = 0x0003000E;
    }

    public class MSG_PUSHToken : MsgBase
    {
        public string S_Token;
        public string S_DeviceType;
        public static uint ClassID = 0x0003000F;
    }

    public class MSG_NoticeRecipient2 : MsgBase
    {
        public int S_IdRecipient;
        public int S_IDPerson;
        public byte S_MsgType;
        public string S_CellPhone;
        public string S_Mail;
        public MsgList<MSG_PUSHToken> S_PUSHTokens = new MsgList<MSG_PUSHToken>();
        public static uint ClassID = 0x00030010;
    }

    public class MSG_NewNotice2Req : MsgBase
    {
        public int S_MeasureObjectID;
        public int S_NotificationID;
        public DateTime S_CreationTime;
        public byte S_NotifiType;
        public byte S_State;
        public int S_Period;
        public string S_Params;
        public MsgList<MSG_NoticeRecipient2> S_Recipients = new MsgList<MSG_NoticeRecipient2>();
        public static uint ClassID = 0x00030011;
    }

    public class MSG_NewNoticeReply : MsgBase
    {
        public bool S_Status;
        public static uint ClassID = 0x00030012;
    }

    public class MSG_DelNoticeReq : MsgBase
    {
        public int S_MeasureObjectID;
        public int S_NotificationID;
        public static uint ClassID = 0x00030013;
    }

    public class MSG_DelNoticeReply : MsgBase
    {
        public bool S_Status;
        public static uint ClassID = 0x00030014;
    }

    // MMC (memory card) upload: Init (name, size, 1024-byte header), Data blocks, End.

    public class MSG_InitMMCPacket : MsgBase
    {
        public string S_FileName;
        public long S_FileSize;
        public byte[] S_Header;
        public static uint ClassID = 0x00030015;
    }

    public class MSG_InitMMCReply : MsgBase
    {
        public int S_Status;
        public static uint ClassID = 0x00030016;

        public InitMMCStatus Status { get { return (InitMMCStatus)S_Status; } set { S_Status = (int)value; } }
    }

    public class MSG_DataMMCPacket : MsgBase
    {
        public long S_DataPos;
        public int S_DataLen;
        public bool S_Compressed;
        public byte[] S_Data;
        public static uint ClassID = 0x00030017;
    }

    public class MSG_DataMMCReply : MsgBase
    {
        public int S_Status;
        public static uint ClassID = 0x00030018;

        public DataMMCStatus Status { get { return (DataMMCStatus)S_Status; } set { S_Status = (int)value; } }
    }

    public class MSG_EndMMCPacket : MsgBase
    {
        public long S_FileSize;
        public static uint ClassID = 0x00030019;
    }

    public class MSG_EndMMCReply : MsgBase
    {
        public int S_Status;
        public static uint ClassID = 0x0003001A;

        public EndMMCStatus Status { get { return (EndMMCStatus)S_Status; } set { S_Status = (int)value; } }
    }
}
