/*
 * Lets code build and read wire messages through Torlafen.DataTypes enums, while each message
 * keeps the plain number it sends. Each property casts both ways without a range check. An integer
 * with no named enum member therefore passes through unchanged and reads back as the same number.
 * The constructors fill the wire members from typed arguments. MSG_DevDataFilter also defines
 * value equality, so two filters with the same fields count as the same request.
 */
using System;
using Torlafen.DataTypes;

namespace Shared.Communication3
{
    // The members of the messages that name Torlafen.DataTypes enums; on the wire they are ints.

    public partial class MSG_CardFileMsgPacket
    {
        /// <summary>
        /// Fills every member a card-file change carries, so CardFileID and ModyfiType read back
        /// the enums given here.
        /// </summary>
        public MSG_CardFileMsgPacket(CardFiles cardFile, ModTypes modType, int recordId, long token)
        {
            S_CardFileID = (int)cardFile;
            S_ModyfiType = (int)modType;
            S_RecordID = recordId;
            S_Token = token;
        }

        public CardFiles CardFileID { get { return (CardFiles)S_CardFileID; } set { S_CardFileID = (int)value; } }
        public ModTypes ModyfiType { get { return (ModTypes)S_ModyfiType; } set { S_ModyfiType = (int)value; } }
    }

    public partial class MSG_DeviceChangePacket
    {
        public MSG_DeviceChangePacket(int idDevice, DeviceType devType)
        {
            S_IdDevice = idDevice;
            S_DevType = (int)devType;
        }

        public DeviceType DevType { get { return (DeviceType)S_DevType; } set { S_DevType = (int)value; } }
    }

    public partial class MSG_AddUserPacket
    {
        public MSG_AddUserPacket(string login, string userName, string password, EUserRightLevel rights, int? idUser, int grants)
        {
            S_Login = login;
            S_UserName = userName;
            S_Password = password;
            // The rights level is cast to ushort. In the default unchecked context a larger number
            // keeps only its low 16 bits, so 65537 would arrive as 1.
            S_UserRights = (ushort)rights;
            // A null idUser and an idUser of 0 give the same packet, both with S_IdUser 0.
            S_IdUser = idUser ?? 0;
            S_Grants = grants;
        }
    }

    public partial class MSG_ModUserPacket
    {
        /// <summary>
        /// Unlike MSG_AddUserPacket, the user id is required here and is stored in S_IdDbUser.
        /// </summary>
        public MSG_ModUserPacket(string login, string userName, string password, EUserRightLevel rights, int idDbUser, int grants)
        {
            S_Login = login;
            S_UserName = userName;
            S_Password = password;
            S_UserRights = (ushort)rights;
            S_IdDbUser = idDbUser;
            S_Grants = grants;
        }
    }

    public partial class MSG_DeviceInfo
    {
        public DeviceType DevType { get { return (DeviceType)S_DevType; } set { S_DevType = (int)value; } }
    }

    public partial class MSG_DevDataFilter
    {
        public DeviceType DevType { get { return (DeviceType)S_DevType; } set { S_DevType = (int)value; } }

        /// <summary>
        /// The same request: the windows match the server's answer (which carries a copy of the
        /// filter) to the request they sent by its fields.
        /// </summary>
        public override bool Equals(object obj)
        {
            // The as-cast gives null for null or for an object of another type, so those compare
            // unequal. Filters that differ in any one of the six fields, BeginTime included, are
            // different requests.
            MSG_DevDataFilter f = obj as MSG_DevDataFilter;
            return f != null && f.S_DevType == S_DevType && f.S_FilterType == S_FilterType && f.S_SerialNo == S_SerialNo
                && f.S_BeginTime == S_BeginTime && f.S_RangeFrom == S_RangeFrom && f.S_RangeTo == S_RangeTo;
        }

        /// <summary>
        /// Hashes only a subset of the fields Equals compares, leaving out BeginTime and RangeTo,
        /// so equal filters always get equal hashes. For example, DevType 3 and FilterType 1
        /// contribute 3 ^ 1 = 2 before the serial number and RangeFrom are mixed in.
        /// </summary>
        public override int GetHashCode()
        {
            return S_DevType ^ S_FilterType ^ (S_SerialNo == null ? 0 : S_SerialNo.GetHashCode()) ^ S_RangeFrom.GetHashCode();
        }
    }

    public partial class MSG_DeviceDataPacket
    {
        public DeviceType DevType { get { return (DeviceType)S_DevType; } set { S_DevType = (int)value; } }
    }

    public partial class MSG_SendDeviceDataInfo
    {
        public DeviceType DevType { get { return (DeviceType)S_DevType; } set { S_DevType = (int)value; } }
    }

    public partial class MSG_SentGeoStatusNotification
    {
        public SentGeoStatus Status { get { return (SentGeoStatus)S_Status; } set { S_Status = (int)value; } }
    }

    public partial class MSG_DeviceInfo
    {
        /// <summary>
        /// This second declaration adds to the same MSG_DeviceInfo class that got DevType above.
        /// </summary>
        public DevErrorCause LastErrorCause { get { return (DevErrorCause)S_LastErrorCause; } set { S_LastErrorCause = (int)value; } }
    }

    public partial class MSG_TachoSlotData
    {
        public ETachoWorkState State { get { return (ETachoWorkState)S_State; } set { S_State = (int)value; } }
    }

    public partial class MSG_ETollStatusNotification
    {
        public ETollStatus Status { get { return (ETollStatus)S_Status; } set { S_Status = (int)value; } }
    }

    public partial class MSG_AggregObjSatus
    {
        public AggregationModules AggregType { get { return (AggregationModules)S_AggregType; } set { S_AggregType = (int)value; } }
    }
}
