/*
 * Client-side server connection that sends requests and either waits for a typed reply or hands
 * incoming server messages to subscribed events. SendMsg, PostMsg and SendSMS take mLocker and go
 * through Transaction. Transaction stores the expected reply type in shared fields, sends, and
 * blocks on TransactionAutoEvent. The ProcessMessage override releases that wait when a message of
 * exactly that type arrives; any other message is dispatched by its type to the matching event.
 * The status-view flag is remembered so NewConnectionAccepted can send the enable request again on
 * each new connection.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Shared.Communication3;
using System.Net.Mail;
using System.Net.Mime;
using FentaTo.Communication;
using FentaTo.Log;

namespace Torlafen.ClientConn
{
public class ClientConn2 : GaltavanCliMgr
{
    /// <summary>
    /// Set by ProcessMessage when the awaited reply arrives. Transaction resets it before each send
    /// so that a signal left over from an earlier reply cannot release the new wait at once.
    /// </summary>
    private AutoResetEvent TransactionAutoEvent = new AutoResetEvent(false);
    /// <summary>
    /// Static, so it is shared by every instance. ProcessMessage overwrites it with the latest
    /// time-parameter list only while no MOParamsDataChangeEvent handler is attached.
    /// </summary>
    static public MsgList<MSG_TimeParamData> ParamCacheFromServer;
    /// <summary>
    /// Longest time Transaction waits for a reply; read and written through TransmitionTimeout.
    /// </summary>
    private TimeSpan mTimeOut = TimeSpan.FromSeconds(15);
    public enum ConnState { NotConnected, Connected, TryReconnect };
    /// <summary>
    /// Remembered so NewConnectionAccepted can turn the parameter view back on after a reconnect.
    /// </summary>
    private bool mEnabledMOStatusView = false;
    public delegate void  ConnectionErrorDelegate(ConnectionErrorCodes errCode);
    public event ConnectionErrorDelegate           ErrorProcessEvent;

    public delegate void SrvMessageDelegate(MsgBase packet);
    public event SrvMessageDelegate                SrvMessageEvent;

    public delegate void MOParamsChangeDelegate(MsgList<MSG_MOParam> paramList);
    public event MOParamsChangeDelegate            MOParamsChangeEvent;

    public delegate void MOParamsDataChangeDelegate(MsgList<MSG_ParamData> paramList, DateTime dt);
    public event MOParamsDataChangeDelegate        MOParamsDataChangeEvent;

    public delegate void UserSMSConfirmDelegate(int idSMS, byte status);
    public event UserSMSConfirmDelegate            UserSMSConfirmEvent;

    public delegate void UserSMSReplyDelegate(int idUser, string number, string msg);
    public event UserSMSReplyDelegate              UserSMSReplyEvent;

    public delegate void TachoDataDelegate(MSG_TachoDataMsgPacket tachoPack);
    public event TachoDataDelegate                 TachoDataEvent;

    public delegate void SentgeoStatusDelegate(MsgList<MSG_SentGeoStatusNotification> sentgeoStatusList);
    public event SentgeoStatusDelegate             SentgeoStatusEvent;

    public delegate void ETollStatusDelegate(MSG_ETollStatusNotificationPack etollStatusList);
    public event ETollStatusDelegate               ETollStatusEvent;

    public delegate void CardFilesChangeDelegate(MSG_CardFileMsgPacket cardFileData);
    public event CardFilesChangeDelegate           CardFilesChangeEvent;

    public TimeSpan TransmitionTimeout { get { return mTimeOut; } set { mTimeOut = value; } }

    /// <summary>
    /// There is only one pair of TransactionResponseType/TransactionResponseObject fields. Every
    /// public caller of Transaction takes this lock first, so two requests never overwrite each
    /// other's expected reply type.
    /// </summary>
    object mLocker = new object();

    public ClientConn2() : base("ClientConn2")
	{
	}

    /// <summary>
    /// Wysyła wiadomość nadając jej unikalny ID oraz oczekuje przez mTimeOut czasu na odpowiedź
    /// którą zwraca
    /// <returns>NULL jeżeli odebrano komunikat inny niż oczekiwany w przeciągu mTimeOut lub wystąpił błąd wysyłania</returns>
    /// </summary>
    public MsgBase SendMsg(MsgBase msg, Type replyTypeMsg)
    {
        // Returns the reply object, or null if sending failed or the wait timed out; the caller
        // casts it to the reply type.
        lock (mLocker)
        {
            return Transaction(msg, replyTypeMsg);
        }
    }

    /// <summary>
    /// Wysyła wiadomość nadając jej unikalny ID oraz oczekuje przez mTimeOut czasu na odpowiedź ale jej nie zwraca
    /// </summary>
    /// <returns>true jeżeli nie wystąpił błąd w trakcie wysłania (nie oznacza, że transakcja zakończyła się poprawnie), false w przypadku błędu wysyłania</returns>
    public bool PostMsg(MsgBase msg, Type replyTypeMsg)
    {
        lock (mLocker)
        {
            // A null reply type means the message is only sent, with no wait; true then means just
            // that the send succeeded.
            if(replyTypeMsg == null)
            {
                if (!SendMsg(msg))
                {
                    Logs.Log(Logs.LogLevel.Error, "Can't send request {0}, connection state {1}", msg, IsConnected);
                    return false;
                }

                return true;
            }

            // With a reply type the call waits like SendMsg, and a timeout also gives false.
            return Transaction(msg, replyTypeMsg) != null;
        }
    }

    /// <summary>
    /// Builds the SMS request and returns the server's S_Status from the reply. It returns false
    /// when sending fails or no MSG_UserSMSReply arrives within mTimeOut.
    /// </summary>
    public bool SendSMS(int idSMS, string number, string message, DateTime sendTime)
    {
        MSG_UserSMSReq msg = new MSG_UserSMSReq();
        msg.S_Message = message;
        msg.S_Phone = number;
        msg.S_SendTime = sendTime;
        msg.S_SMSID = idSMS;

        lock (mLocker)
        {
            MSG_UserSMSReply reply = (MSG_UserSMSReply)Transaction(msg, typeof(MSG_UserSMSReply));

            if (reply != null)
            {
                return reply.S_Status;
            }

            return false;
        }
    }

    /// <summary>
    /// Type that ProcessMessage compares against; null means no transaction is waiting. Transaction
    /// and ProcessMessage both clear it, so each registration is matched at most once.
    /// </summary>
    Type TransactionResponseType = null;
    /// <summary>
    /// Holds the reply captured by ProcessMessage for the waiting Transaction.
    /// </summary>
    MsgBase TransactionResponseObject = null;

    /// <summary>
    /// Funkcja oczekuje na odpowiedź na zakończoną transakcję w czasie mTimeOut
    /// <param name="msgRequest">Wiadomość z żądaniem</param>
    /// <param name="responseMsgType">Wiadomość znaczy, która ma być OK => zwracana</param>
    /// </summary>
    private MsgBase Transaction(MsgBase msgRequest, Type responseMsgType)
    {
        // The reply fields are cleared next, so only a reply that arrives during this transaction
        // counts.
        TransactionAutoEvent.Reset();
        // rejestrujemy oczekiwanie na wiadomość
        TransactionResponseType = responseMsgType;
        TransactionResponseObject = null;

        Logs.Log(Logs.LogLevel.Error, "Sending Trnsaction Msg. RequestMsg={0}; SrvTime='{1}'", msgRequest, ServerTimeUtc.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss.fff"));

        if (!SendMsg(msgRequest))
        {
            Logs.Log(Logs.LogLevel.Error, "Can't send request {0}, connection state {1}", msgRequest, IsConnected);
            // Cleared on a failed send so that ProcessMessage does not later swallow an unrelated
            // message of this type as a reply.
            TransactionResponseType = null;
            return null;
        }

        // oczekiwanie na wiadomość
        if (TransactionAutoEvent.WaitOne(mTimeOut, false))
        {
            // The event is set only after TransactionResponseObject is assigned, so the value
            // returned here is the matched reply.
            Logs.Log(Logs.LogLevel.Error, "Received Trnsaction Msg. ResponseMsg={0}; SrvTime='{1}'", TransactionResponseObject, ServerTimeUtc.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss.fff"));
            return TransactionResponseObject;
        }

        Logs.Log(Logs.LogLevel.Error, "Transaction Msg timeout. ExpectedMsg={0}; SrvTime='{1}'", TransactionResponseType == null ? "" : TransactionResponseType.ToString(), ServerTimeUtc.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss.fff"));
        // Cleared on timeout so that a late reply is dispatched to the normal handlers instead of
        // being captured.
        TransactionResponseType = null;
        return null;
    }

    protected override void ProcessMessage(MsgBase msg, CommClient cc)
    {
        // The match uses exact GetType equality, so a subclass of the expected type does not
        // complete the transaction. A matched message goes to none of the other branches except
        // the separate card-file check below.
        if (TransactionResponseType != null && msg.GetType() == TransactionResponseType)
        {
            TransactionResponseType = null;
            TransactionResponseObject = msg;
            TransactionAutoEvent.Set();
        }
        else if (msg is MSG_MOParamsChangeMsgPacket)
        {
            if (MOParamsChangeEvent != null)
            {
                MSG_MOParamsChangeMsgPacket srvMsg = msg as MSG_MOParamsChangeMsgPacket;
                MOParamsChangeEvent(srvMsg.S_MOParams);
            }
        }
        else if (msg is MSG_MOTimeParamChangeListMsgPacket)
        {
            MSG_MOTimeParamChangeListMsgPacket srvMsg = msg as MSG_MOTimeParamChangeListMsgPacket;

            if (MOParamsDataChangeEvent != null)
            {
                // Each time-parameter item is raised as its own one-element list with its own
                // timestamp. For example, three items give three event calls.
                foreach (MSG_TimeParamData item in srvMsg.S_MOTimeParamData)
                {
                    MsgList<MSG_ParamData> list = new MsgList<MSG_ParamData>();
                    list.Add(item.GetParamData());
                    MOParamsDataChangeEvent(list, item.S_Time);
                }
            }
            else
            {
                // With no handler attached, the whole list replaces the static cache; nothing is
                // appended.
                ParamCacheFromServer = srvMsg.S_MOTimeParamData;
            }
        }
        else if (msg is MSG_MOParamsDataChangeMsgPacket)
        {
            if (MOParamsDataChangeEvent != null)
            {
                MSG_MOParamsDataChangeMsgPacket srvMsg = msg as MSG_MOParamsDataChangeMsgPacket;
                MOParamsDataChangeEvent(srvMsg.S_MOParamData, srvMsg.S_Time);
            }
        }
        else if (msg is MSG_UserSMSSConfirmMsg)
        {
            if (UserSMSConfirmEvent != null)
            {
                MSG_UserSMSSConfirmMsg srvMsg = msg as MSG_UserSMSSConfirmMsg;
                UserSMSConfirmEvent(srvMsg.S_SMSID, srvMsg.S_SendStatus);
            }
        }
        else if (msg is MSG_UserSMSReplyMsg)
        {
            MSG_UserSMSReplyMsg srvMsg = msg as MSG_UserSMSReplyMsg;

            Logs.Log(Logs.LogLevel.Error, "Receive SMS to user {0} from number {1}", srvMsg.S_ForIdUser, srvMsg.S_Sender);

            if (UserSMSReplyEvent != null)
            {
                UserSMSReplyEvent(srvMsg.S_ForIdUser, srvMsg.S_Sender, srvMsg.S_Msg);
            }
        }
        else if (msg is MSG_TachoDataMsgPacket)
        {
            if (TachoDataEvent != null)
            {
                MSG_TachoDataMsgPacket tachoPack = msg as MSG_TachoDataMsgPacket;
                TachoDataEvent(tachoPack);
            }
        }
        else if (msg is MSG_SentGeoStatusNotificationPack)
        {
            MSG_SentGeoStatusNotificationPack pack = (MSG_SentGeoStatusNotificationPack)msg;
            Logs.Log(Logs.LogLevel.Debug, string.Format("Client connection receive new MSG_SentGeoStatusPack: {0} Count={1}", pack.S_DatabaseName, pack.S_Notifications.Count));
            if (SentgeoStatusEvent != null)
            {
                SentgeoStatusEvent(pack.S_Notifications);
            }
        }
        else if (msg is MSG_ETollStatusNotificationPack)
        {
            MSG_ETollStatusNotificationPack pack = (MSG_ETollStatusNotificationPack)msg;
            Logs.Log(Logs.LogLevel.Debug, string.Format("Client connection receive new MSG_ETollStatusPack: {0} Count={1}", pack.S_DatabaseName, pack.S_Notifications.Count));
            if (ETollStatusEvent != null)
            {
                ETollStatusEvent(pack);
            }
        }
        else if (SrvMessageEvent != null)
        {
            // wywołuje event odebranej wiadomości
            SrvMessageEvent(msg);
        }

        // This is a separate if, not part of the chain above. A MSG_CardFileMsgPacket still
        // reaches CardFilesChangeEvent after being taken as a transaction reply or passed to
        // SrvMessageEvent.
        if (msg is MSG_CardFileMsgPacket)
        {
            MSG_CardFileMsgPacket cardFileDataPack = msg as MSG_CardFileMsgPacket;
            if (this.CardFilesChangeEvent != null)
            {
                this.CardFilesChangeEvent(cardFileDataPack);
            }
        }

    }

    /// <summary>
    /// Turns the server's parameter feed for the live status view on or off; the request is sent
    /// now and again on every new connection while it is on.
    /// </summary>
    public void EnabledMOStatusView(bool enable)
    {
        // The flag is stored before sending, so a later NewConnectionAccepted repeats the request
        // even if this send fails.
        mEnabledMOStatusView = enable;
        MSG_EnableParamsViewPacket pack = new MSG_EnableParamsViewPacket();
        pack.S_Enable = enable;
        SendMsg(pack);
    }

    /// <summary>
    /// Funkcja wywoływane po przyjęciu połączenia i inicjalizuje połączenie
    /// </summary>
    protected override void NewConnectionAccepted()
    {
        // jeżeli aktywny podgląd statusu obiektów - wysłanie żądania włączenia podglądu parametrów
        if (mEnabledMOStatusView)
        {
            // Only the enable request is repeated; a disabled view needs nothing sent on
            // reconnect.
            MSG_EnableParamsViewPacket pack = new MSG_EnableParamsViewPacket();
            pack.S_Enable = true;
            SendMsg(pack);
        }
    }
}

}
