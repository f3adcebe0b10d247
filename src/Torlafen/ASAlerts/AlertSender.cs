/*
 * Delivers queued alerts, scheduled messages and notifications by email over SMTP and by SMS
 * through a gateway reached over UDP or TCP. Producers enqueue under Locker, and each
 * LoopOperations pass dequeues at most one item from each of the three queues, sends its SMS
 * before its email, and then polls the gateway for replies. Every SMS written to the gateway is
 * kept in mSMS under SMSSynchObject, so MarkSMS can match delivery reports by ID and ClientID and
 * GetSMSReply can append incoming messages. SetConfiguration and SetSMSConfiguration must run
 * before Init, because Init builds the SMTP client and the gateway socket from their values.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Text;
using System.Threading;
using Torlafen.DataTypes;
using Torlafen.SMS;
using Torlafen.SrvTools;
using Torlafen.Threads;
using System.Net;
using System.Net.Sockets;
using Torlafen.SharedObj;

namespace Torlafen.ASAlerts
{
    internal class AlertSender : ThreadBase
    {
        //host,login,password,from
        private string mHost;
        private string mLogin;
        private string mPsswd;
        /// <summary>
        /// mFrom becomes the From address of every mail; a value MailAddress rejects makes each
        /// email send throw, and that is caught and logged per message.
        /// </summary>
        private string mFrom;

        private Queue<Alert> mAlerts = new Queue<Alert>();
        private Queue<SheduleMessage> mMessages = new Queue<SheduleMessage>();
        private Queue<Notification> mNotifications = new Queue<Notification>();

        /// <summary>
        /// Created in Init and set to null in Dispose; an email sent after Dispose throws inside
        /// the send method's try and is only logged.
        /// </summary>
        private SmtpClient mClient = null;

        /// <summary>
        /// Holds sent SMS awaiting confirmation and incoming SMS; it is touched from the loop
        /// thread and the UDP callback thread, so every access goes through SMSSynchObject.
        /// </summary>
        private List<AlertSMS> mSMS = new List<AlertSMS>();
        private object mSMSSynch = new object();

        private UdpClient mUdp = null;
        private IPEndPoint mIP = null;
        private TcpClient mTCP = null;
        /// <summary>
        /// Receive buffer for the TCP stream; the valid bytes always start at index 0 and
        /// mTcpBuffCount of them are valid, and RemoveFromBuff shifts unread bytes back to the
        /// front.
        /// </summary>
        private byte[] mTcpBuff = new byte[8192];
        private int mTcpBuffCount = 0;

        private enum ESMSCommType
        {
            UDP,
            TCP
        }

        /// <summary>
        /// These defaults apply only if SetSMSConfiguration is not called before Init.
        /// </summary>
        private ESMSCommType mSMSCommType = ESMSCommType.UDP;
        private string mSMSAdress = "127.0.0.1";
        private int mSMSPort = 7055;
        private int mSMSReplyPort = 3000;
        private int mSMSSenderID = 11;
        /// <summary>
        /// Written as the first 8 bytes of the TCP handshake in ReopenTCPConnection, followed by
        /// mSMSSenderID.
        /// </summary>
        private static long IDMagic = 1089357896855742840;
        /// <summary>
        /// Handle of the pending UDP BeginReceive; null or completed means no receive is pending.
        /// </summary>
        private IAsyncResult mSMSWait = null;

        //moduł
        private IMsgManager mMsgManager = null;

        public AlertSender(IMsgManager msgMngr)
        {
            SetLogingObject(LogBridge.GetLogObject());
            mMsgManager = msgMngr;
        }

        public void SetConfiguration(string host, string login, string pssdw, string from)
        {
            mHost = host;
            mLogin = login;
            mPsswd = pssdw;
            mFrom = from;
        }

        public void SetSMSConfiguration(string addr, int port, int replyPort, int smsCommType, int senderID)
        {
            mSMSAdress = addr;
            mSMSPort = port;
            mSMSReplyPort = replyPort;
            // The int maps by enum order, so 0 is UDP and 1 is TCP; any other value matches
            // neither branch in Init, SendSMS or ReadSMSReply.
            mSMSCommType = (ESMSCommType)smsCommType;
            mSMSSenderID = senderID;
        }

        public override void Init()
        {
            LogMgr.Log(LogMgr.LogLevel.Warning, "{0}: Start", ToString());
            mClient = new SmtpClient(mHost);
            NetworkCredential basicCredential = new NetworkCredential(mLogin, mPsswd);
            mClient.UseDefaultCredentials = false;
            mClient.Credentials = basicCredential;

            // IPAddress.Parse accepts only a literal address, not a host name; the same endpoint
            // is the UDP destination and the TCP connect target.
            mIP = new IPEndPoint(IPAddress.Parse(mSMSAdress), mSMSPort);
            if (mSMSCommType == ESMSCommType.UDP)
            {
                // Binds the local reply port, where gateway datagrams arrive for ReadReply.
                mUdp = new UdpClient(mSMSReplyPort);
            }
            else if (mSMSCommType == ESMSCommType.TCP)
            {
                // Connection failure is logged inside ReopenTCPConnection, so Init still completes
                // with an unconnected client.
                ReopenTCPConnection();
            }

            base.Init();
        }

        public override void Dispose()
        {
            base.Dispose();
            mClient = null;
            LogMgr.Log(LogMgr.LogLevel.Warning, "{0}: Stop", ToString());
        }

        public void AddAlertToQueue(Alert alert)
        {
            // Locker is the same lock the Process methods take to dequeue, so producers on other
            // threads never race the loop.
            lock (Locker)
            {
                mAlerts.Enqueue(alert);
            }
        }

        public void AddMessageToQueue(SheduleMessage msg)
        {
            lock (Locker)
            {
                mMessages.Enqueue(msg);
            }
        }

        public void AddNoticeToQueue(Notification n)
        {
            lock (Locker)
            {
                mNotifications.Enqueue(n);
            }
        }

        /// <summary>
        /// Sends at once on the caller's thread instead of queueing; Locker stays held during the
        /// network write, so enqueuers wait for it.
        /// </summary>
        public void SendUserSMS(AlertSMS sms)
        {
            lock (Locker)
            {
                // The number is normalized before sending; a number that does not normalize
                // (landline, wrong length) is not sent, and only SMS that were written to the
                // gateway are tracked for confirmation.
                sms.Number = NormalizePhone(sms.Number);
                if (sms.Number != null && SendSMS(sms))
                {
                    lock (SMSSynchObject)
                    {
                        mSMS.Add(sms);
                    }
                }
            }
        }

        /// <summary>
        /// The item is dequeued under the lock but sent outside it, so slow SMTP or SMS sends do
        /// not block producers; a failed alert is logged and not requeued.
        /// </summary>
        private void ProcessAlerts()
        {
            Alert alert = null;
            lock (Locker)
            {
                if (mAlerts.Count == 0)
                    return;

                alert = mAlerts.Dequeue();
            }

            try
            {
                if (alert.EmailRecipients.Count == 0 && alert.PhoneRecipients.Count == 0)
                {
                    LogMgr.Log(LogMgr.LogLevel.Information, "AlertModule: Brak odbiorców dla alarmu z jednostki {0} {1} i pojazdu {2} ID {3}", alert.DBName, alert.OwnerName, alert.MOName, alert.IdAlarmDef);
                    return;
                }

                // SMS go out before email, so a slow or failing SMTP server does not delay them.
                if (alert.PhoneRecipients.Count > 0)
                    SendSMSAlert(alert);
                if (alert.EmailRecipients.Count > 0)
                    SendEmailAlert(alert);
            }
            catch (System.Exception e)
            {
                LogMgr.Log(LogMgr.LogLevel.FatalError, e);
            }
        }

        private void ProcessMessages()
        {
            SheduleMessage msg = null;
            lock (Locker)
            {
                if (mMessages.Count == 0)
                    return;

                msg = mMessages.Dequeue();
            }

            try
            {
                if (msg.EmailRecipients.Count == 0 && msg.PhoneRecipients.Count == 0)
                {
                    LogMgr.Log(LogMgr.LogLevel.Information, "AlertModule: Brak odbiorców dla przypomnienia z jednostki {0} {1} i pojazdu {2}", msg.DBName, msg.OwnerName, msg.MOName);
                    return;
                }

                if (msg.PhoneRecipients.Count > 0)
                    SendSMSMessage(msg);
                if (msg.EmailRecipients.Count > 0)
                    SendMessage(msg);
            }
            catch (System.Exception e)
            {
                LogMgr.Log(LogMgr.LogLevel.FatalError, e);
            }
        }

        private void ProcessNotifications()
        {
            Notification n = null;
            lock (Locker)
            {
                if (mNotifications.Count == 0)
                    return;

                n = mNotifications.Dequeue();
            }

            try
            {
                // A notification with no recipients is dropped without a log entry, unlike alerts
                // and messages.
                if (n.MailRecipients.Count == 0 && n.SMSRecipients.Count == 0)
                    return;

                if (n.SMSRecipients.Count > 0)
                    SendSMSNotice(n);
                if (n.MailRecipients.Count > 0)
                    SendEmailNotice(n);
            }
            catch (System.Exception e)
            {
                LogMgr.Log(LogMgr.LogLevel.FatalError, e);
            }
        }


        /// <summary>
        /// All recipients share one mail in the To list; one malformed address makes To.Add throw,
        /// so the whole mail is skipped and the exception logged.
        /// </summary>
        private void SendEmailAlert(Alert alert)
        {
            try
            {
                MailMessage mail = new MailMessage();
                mail.From = new MailAddress(mFrom);
                StringBuilder logString = new StringBuilder();
                logString.AppendFormat("AlertModule: Odbiorcy alarmu {0} {1} {2} ID: {3}", alert.DBName, alert.OwnerName, alert.MOName, alert.IdAlarmDef);
                foreach (string address in alert.EmailRecipients)
                {
                    mail.To.Add(address);
                    logString.AppendFormat(", {0}", address);
                }
                LogMgr.Log(LogMgr.LogLevel.Information, logString.ToString());
                mail.Subject = alert.Subject;
                mail.IsBodyHtml = false;
                mail.Body = alert.Message;
                mClient.Send(mail);
            }
            catch (System.Exception ex)
            {
                LogMgr.Log(LogMgr.LogLevel.FatalError, ex);
            }
        }

        private void SendMessage(SheduleMessage msg)
        {
            try
            {
                MailMessage mail = new MailMessage();
                mail.From = new MailAddress(mFrom);
                StringBuilder logString = new StringBuilder();
                logString.AppendFormat("AlertModule: Odbiorcy przypomnnienia {0} {1} {2}", msg.DBName, msg.OwnerName, msg.MOName);
                foreach (string address in msg.EmailRecipients)
                {
                    mail.To.Add(address);
                    logString.AppendFormat(", {0}", address);
                }
                LogMgr.Log(LogMgr.LogLevel.Information, logString.ToString());
                mail.Subject = msg.Subject;
                mail.IsBodyHtml = false;
                mail.Body = msg.Message;
                mClient.Send(mail);
            }
            catch (System.Exception ex)
            {
                LogMgr.Log(LogMgr.LogLevel.FatalError, ex);
            }
        }

        private void SendEmailNotice(Notification n)
        {
            try
            {
                MailMessage mail = new MailMessage();
                mail.From = new MailAddress(mFrom);
                foreach (string address in n.MailRecipients)
                {
                    mail.To.Add(address);
                }
                // Subject, body and SMS text of a notification come from its Get methods rather
                // than from properties.
                mail.Subject = n.GetSubject();
                mail.IsBodyHtml = false;
                mail.Body = n.GetMessage();
                mClient.Send(mail);
            }
            catch (System.Exception ex)
            {
                LogMgr.Log(LogMgr.LogLevel.FatalError, ex);
            }
        }

        /// <summary>
        /// One pass handles at most one alert, one message and one notification, then reads gateway
        /// replies, so a long queue drains one item per pass.
        /// </summary>
        protected override void LoopOperations()
        {
            ProcessAlerts();
            ProcessMessages();
            ProcessNotifications();
            ReadSMSReply();
        }

        /// <summary>
        /// Builds one AlertSMS per recipient whose number normalizes; any exception leaves the
        /// remaining recipients of this alert unsent.
        /// </summary>
        private void SendSMSAlert(Alert alert)
        {
            try
            {
                long prevID = 0;
                foreach (string tel in alert.PhoneRecipients)
                {
                    string num = NormalizePhone(tel);
                    if (num == null)
                        continue;

                    AlertSMS sms = new AlertSMS();
                    sms.ClientID = alert.DBName;
                    // IDs are clock ticks, which the gateway echoes back so MarkSMS can find the
                    // SMS again.
                    sms.ID = System.DateTime.Now.Ticks;
                    sms.Message = alert.SMS;
                    sms.Number = num;
                    sms.Type = SMSType.SMSUser;
                    // Only the immediately previous ID is compared: if Ticks reads 1000 for two
                    // recipients in a row, the second gets 1001.
                    if (sms.ID == prevID)//zabezpieczenie przed powtórzeniem ID
                        sms.ID += 1;

                    if (SendSMS(sms))
                    {
                        // Only alerts record their sent SMS on the item itself; messages and
                        // notifications add them only to mSMS.
                        alert.SMSList.Add(sms);
                        lock (SMSSynchObject)
                        {
                            mSMS.Add(sms);
                        }
                    }
                    prevID = sms.ID;

                    // The 200 ms pause between recipients blocks the loop thread, so ten
                    // recipients hold up the pass for about two seconds.
                    Thread.Sleep(200);

                }
            }
            catch (System.Exception ex)
            {
                LogMgr.Log(LogMgr.LogLevel.FatalError, ex);
            }
        }

        /// <summary>
        /// Same per-recipient flow as SendSMSAlert, using the message's SMS text.
        /// </summary>
        private void SendSMSMessage(SheduleMessage msg)
        {
            try
            {
                long prevID = 0;
                foreach (string tel in msg.PhoneRecipients)
                {
                    string num = NormalizePhone(tel);
                    if (num == null)
                        continue;
                    AlertSMS sms = new AlertSMS();
                    sms.ClientID = msg.DBName;
                    sms.ID = System.DateTime.Now.Ticks;
                    sms.Message = msg.SMS;
                    sms.Number = num;
                    sms.Type = SMSType.SMSUser;
                    if (sms.ID == prevID)//zabezpieczenie przed powtórzeniem ID
                        sms.ID += 1;
                    if (SendSMS(sms))
                    {
                        lock (SMSSynchObject)
                        {
                            mSMS.Add(sms);
                        }
                    }
                    prevID = sms.ID;

                    Thread.Sleep(200);
                }
            }
            catch (System.Exception ex)
            {
                LogMgr.Log(LogMgr.LogLevel.FatalError, ex);
            }
        }

        private void SendSMSNotice(Notification n)
        {
            try
            {
                long prevID = 0;
                foreach (string tel in n.SMSRecipients)
                {
                    string num = NormalizePhone(tel);
                    if (num == null)
                        continue;
                    AlertSMS sms = new AlertSMS();
                    sms.ClientID = n.DBName;
                    sms.ID = System.DateTime.Now.Ticks;
                    sms.Message = n.GetSMS();
                    sms.Number = num;
                    // Notification SMS are typed SMSNotification, while alerts and messages use
                    // SMSUser.
                    sms.Type = SMSType.SMSNotification;
                    if (sms.ID == prevID)//zabezpieczenie przed powtórzeniem ID
                        sms.ID += 1;
                    if (SendSMS(sms))
                    {
                        lock (SMSSynchObject)
                        {
                            mSMS.Add(sms);
                        }
                    }
                    prevID = sms.ID;

                    Thread.Sleep(200);
                }
            }
            catch (System.Exception ex)
            {
                LogMgr.Log(LogMgr.LogLevel.FatalError, ex);
            }
        }

        /// <summary>
        /// Keeps only digits, drops a leading 48 from an 11-digit result, then accepts only 9
        /// digits whose first digit is 5 to 8, minus the two listed numbers. Example: "+48
        /// 512-345-678" gives "48512345678", then "512345678", which is returned; "22 123 45 67"
        /// gives "221234567", rejected because it starts with 2. A null phone throws in the
        /// foreach.
        /// </summary>
        private string NormalizePhone(string phone)
        {
            string num = "";
            foreach (char c in phone)
            {
                if (c >= '0' && c <= '9')
                    num += c;
            }
            // A 13-digit form such as 0048 followed by nine digits is not stripped and then fails
            // the length check.
            if (num.Length == 11 && num.IndexOf("48") == 0)
                num = num.Substring(2);
            if (num.Length != 9)
                return null;

            //stacjonarny
            if (num[0] < '5' || num[0] == '9')
                return null;

            if (num == "601100100" || num == "601100300")
                return null;

            return num;
        }

        /// <summary>
        /// Returns true once the frame is written, and callers add the SMS to mSMS only then; on
        /// failure the SMS is marked Error and false is returned.
        /// </summary>
        private bool SendSMS(SMSData sms)
        {
            byte[] buff = sms.GetMessageBuff();
            try
            {
                if (mSMSCommType == ESMSCommType.UDP)
                    mUdp.Send(buff, buff.Length, mIP);
                if (mSMSCommType == ESMSCommType.TCP)
                {
                    // Outgoing TCP frames carry the high bit of byte 8, the same bit ParseData
                    // tests on received frames.
                    buff[8] |= 0x80;
                    mTCP.GetStream().Write(buff, 0, buff.Length);
                }
                LogMgr.Log(LogMgr.LogLevel.Information, "AlertModule: Sending SMS to {0} {1}", sms.ClientID, sms.Number);
            }
            catch (System.Exception ex)
            {
                // Over TCP a failed write reconnects and retries once with the same buffer, whose
                // bit is already set; UDP gets no retry.
                if (mSMSCommType == ESMSCommType.TCP)
                {
                    ReopenTCPConnection();
                    try
                    {
                        mTCP.GetStream().Write(buff, 0, buff.Length);
                        LogMgr.Log(LogMgr.LogLevel.Information, "AlertModule: Sending SMS to {0} {1}", sms.ClientID, sms.Number);
                        return true;
                    }
                    catch
                    {
                    }
                }

                LogMgr.Log(LogMgr.LogLevel.FatalError, ex);
                sms.State = SMSState.Error;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Exposed so code reading SMSList can lock the same object the callback and loop threads
        /// use.
        /// </summary>
        public object SMSSynchObject
        {
            get
            {
                return mSMSSynch;
            }
        }


        private void ReadSMSReply()
        {
            try
            {
                if (mSMSCommType == ESMSCommType.UDP)
                {
                    if (mSMSWait == null || mSMSWait.IsCompleted)
                    {
                        // This runs on every loop pass, but a new receive is started only when
                        // none is pending. A receive whose callback ran before its handle was
                        // stored here leaves a completed handle, which counts as none pending.
                        // ReadReply runs on a thread-pool thread, which is why mSMS is guarded by
                        // SMSSynchObject.
                        mSMSWait = mUdp.BeginReceive(new AsyncCallback(ReadReply), null);
                    }
                }
                // TCP is polled on the loop thread: available bytes are appended to mTcpBuff and
                // whole frames are parsed at once.
                if (mSMSCommType == ESMSCommType.TCP)
                {
                    if (ReceivingData())
                        ParseData();
                }
            }
            catch (System.Exception ex)
            {
                LogMgr.Log(LogMgr.LogLevel.FatalError, ex);
            }
        }

        //odbiór potwierdzenia z gateway'u o SMS
        private void ReadReply(IAsyncResult res)
        {
            // Runs on a thread-pool thread; each datagram is tried first as an incoming SMS, then
            // as a delivery report, and one that parses as neither is dropped.
            try
            {
                IPEndPoint rIP = new IPEndPoint(IPAddress.Any, 0);
                Byte[] buff = mUdp.EndReceive(res, ref rIP);
                SMSData sms = new SMSData();
                if (sms.ParseData(buff))
                {
                    GetSMSReply(sms);
                }
                else if (sms.ParseReply(buff))
                {
                    MarkSMS(sms);
                }
            }
            catch (System.Exception ex)
            {
                LogMgr.Log(LogMgr.LogLevel.FatalError, ex);
            }
            // Clearing its own handle lets the next loop pass start a new BeginReceive. So at most
            // one UDP receive is pending at a time.
            if (mSMSWait == res)
                mSMSWait = null;
        }

        /// <summary>
        /// Incoming SMS are stored with HaveResult already true, State New and BaseID 0; Number is
        /// null when the sender's number does not normalize.
        /// </summary>
        private void GetSMSReply(SMSData sms)
        {
            AlertSMS nsms = new AlertSMS();
            nsms.ID = sms.ID;
            nsms.ClientID = sms.ClientID;
            nsms.BaseID = 0;
            nsms.Message = sms.Message;
            nsms.Number = NormalizePhone(sms.Number);
            nsms.State = SMSState.New;
            nsms.Type = SMSType.SMSUnknownToken; //inny typ obsługi niż sms potwierdzających 
            nsms.HaveResult = true;
            lock (SMSSynchObject)
            {
                mSMS.Add(nsms);
                // DatabaseMgr is told which ClientID has a new reply while the lock is still held.
                mMsgManager.SendToModuleType(ModuleType.DatabaseMgr, Msg.UserSMSReply, nsms.ClientID);
            }
        }

        /// <summary>
        /// Linear search stops at the first SMS with the same ID and ClientID; ClientMsgProcessor
        /// is notified only for entries that carry a Sender.
        /// </summary>
        private void MarkSMS(SMSData reply)
        {
            lock (SMSSynchObject)
            {
                for (int i = 0; i < mSMS.Count; i++)
                {
                    AlertSMS sms = mSMS[i];
                    if (sms.ID == reply.ID && sms.ClientID == reply.ClientID)
                    {
                        sms.State = reply.State;
                        sms.HaveResult = true;
                        if (sms.Sender != null)
                            mMsgManager.SendToModuleType(ModuleType.ClientMsgProcessor, Msg.UserSMSConfirm, sms.Sender, sms.BaseID, (byte)sms.State);
                        return;
                    }
                }
            }
            // IDs are tick counts, so new DateTime turns the ID into the send time for the log.
            LogMgr.Log(LogMgr.LogLevel.Information, "AlertModule: SMS {0} for {1} not found.", new DateTime(reply.ID), reply.ClientID);
        }

        //utworzenie połączenia z modemem
        private void ReopenTCPConnection()
        {
            // The old client is closed, with errors ignored, before a fresh one connects; the
            // 12-byte handshake holds IDMagic in bytes 0 to 7 and the sender ID in bytes 8 to 11.
            try
            {
                if (mTCP != null)
                {
                    try
                    {
                        mTCP.Client.Close();
                        mTCP.Close();
                    }
                    catch
                    {
                    }
                }
                mTCP = new TcpClient();
                mTCP.Connect(mIP);
                byte[] buff = new byte[12];
                DataIntepreter.ToBuff(buff, 0, IDMagic);
                DataIntepreter.ToBuff(buff, 8, mSMSSenderID);
                mTCP.GetStream().Write(buff, 0, 12);
            }
            catch (System.Exception ex)
            {
                // On failure mTCP stays as the new, unconnected client, and the next failed write
                // or read calls this method again.
                LogMgr.Log(LogMgr.LogLevel.FatalError, ex);
            }
        }

        //odczyt pakietów
        private bool ReceivingData()
        {
            // Returns true only when bytes were read; a client that is not Connected returns false
            // without reconnecting, and any exception triggers a reconnect.
            try
            {
                if (mTCP.Connected)
                {
                    int available = mTCP.Available;
                    if (available > 0)
                    {
                        int free = mTcpBuff.Length - mTcpBuffCount;
                        // Oldest bytes are discarded to make room plus 256 spare: count 8000 and
                        // 500 available gives free 192, so 564 bytes go, leaving 7436 and room for
                        // all 500.
                        if (available > free)
                            RemoveFromBuff(available - free + 256);

                        NetworkStream st = mTCP.GetStream();
                        if (st != null)
                        {
                            // If more than the buffer size is waiting, the buffer is cleared and
                            // filled, and the rest stays in the socket for the next pass.
                            int toRead = Math.Min(available, mTcpBuff.Length - mTcpBuffCount);
                            mTcpBuffCount += st.Read(mTcpBuff, mTcpBuffCount, toRead);
                            return true;
                        }
                        ReopenTCPConnection();
                    }
                }
            }
            catch
            {
                ReopenTCPConnection();
            }
            return false;
        }

        //przetworzenie otrzymanych danych
        private void ParseData()
        {
            // At least 9 bytes are needed because byte 8 is tested. A parser result of -1 means no
            // frame starts here, so one byte is skipped to resync; 0 means the frame is incomplete
            // and scanning stops; a positive value is the frame length consumed.
            int index = 0;
            while (mTcpBuffCount - index >= 9)
            {
                // The high bit of byte 8 of the frame at index tells the two frame kinds apart.
                // It is cleared before SMSData.ParseData reads the frame and put back when no
                // whole frame is found, so the next pass sees the buffer unchanged.
                if ((mTcpBuff[index + 8] & 0x80) > 0)//odpowiedź z bramki GSM
                {
                    SMSData sms = new SMSData();
                    byte sig = mTcpBuff[index + 8];
                    mTcpBuff[index + 8] &= 0x7F;
                    int ret = sms.ParseData(mTcpBuff, index, mTcpBuffCount);
                    if (ret == -1)
                    {
                        mTcpBuff[index + 8] = sig;
                        index++;
                    }
                    else if (ret == 0)
                    {
                        mTcpBuff[index + 8] = sig;
                        break;
                    }
                    else
                    {
                        index += ret;
                        GetSMSReply(sms);
                    }

                }
                else//potwierdzenie wysyłki
                {
                    SMSData sms = new SMSData();
                    int ret = sms.ParseReply(mTcpBuff, index, mTcpBuffCount);
                    if (ret == -1)
                        index++;
                    else if (ret == 0)
                        break;
                    else
                    {
                        index += ret;
                        MarkSMS(sms);
                    }
                }
            }
            // Consumed bytes are removed so a partial frame moves to the front: with 30 bytes, a
            // 20-byte frame and an incomplete rest, index is 20 and 10 bytes remain.
            if (index > 0)
                RemoveFromBuff(index);
        }

        //usunięcie danych z bufora
        private void RemoveFromBuff(int count)
        {
            // Zero or negative counts do nothing and counts at or past the valid length clear the
            // buffer; Array.Copy handles the overlapping source and destination.
            if (count <= 0)
                return;
            if (count >= mTcpBuffCount)
            {
                mTcpBuffCount = 0;
            }
            else
            {
                System.Array.Copy(mTcpBuff, count, mTcpBuff, 0, mTcpBuffCount - count);
                mTcpBuffCount -= count;
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, so readers must lock SMSSynchObject while using it.
        /// </summary>
        public List<AlertSMS> SMSList
        {
            get
            {
                return mSMS;
            }
        }
    }
}
