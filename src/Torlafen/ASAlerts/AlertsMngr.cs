/*
 * Runs the alerts module: it reads connection, SMTP and SMS settings from configuration entries,
 * builds an alert sender and an alert block at start, and turns queued module messages into alert
 * data for the block. Start must run before any message is handled, because every handler uses the
 * block or sender built there. Most handlers wrap their payload in a message object tagged with
 * the database name and queue it on the block. Card-file changes, database refreshes and notices
 * act on the block directly, and user SMS requests go straight to the sender. Stop disposes the
 * block before the sender that it refers to.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

using Torlafen.Utils;

using Torlafen.SrvTools;

using TTTools = FentaTo;

using ParamData = Torlafen.CliSrvComm.MOParamsDataChangeMsgPacket.ParamData;

namespace Torlafen.ASAlerts
{
    public class AlertsMngr : ModuleBase
    {
        #region variables
        /// <summary>
        /// Database server settings; StartAlerts uses them to build the SQL connection string for
        /// the alert block.
        /// </summary>
        Config<string> SrvAddr;
        Config<string> ConnLogin;
        Config<string> ConnPass;

        /// <summary>
        /// SMTP settings handed to the sender in Start; the password is stored encrypted and
        /// decrypted only when it is passed on.
        /// </summary>
        Config<string> SmtpAddr;
        Config<string> SmtpFrom;
        Config<string> SmtpLogin;
        Config<string> SmtpPass;

        /// <summary>
        /// SMS gateway settings passed unchanged to the sender's SMS configuration.
        /// </summary>
        Config<string> SMSAddr;
        Config<int> SMSPort;
        Config<int> SMSReplyPort;
        Config<int> SMSCommType;
        Config<int> SMSSenderID;

        /// <summary>
        /// Null until Start runs StartAlerts, and null again after Stop; every handler except
        /// SendSMS uses it without a null check.
        /// </summary>
        AlertBlock mAlertBlock = null;
        AlertSender mSender = null;

        /// <summary>
        /// Kept from the constructor and handed to AlertObj and the sender when the module starts.
        /// </summary>
        IMsgManager mMsgManager = null;
        #endregion variables

        #region constructors
        public AlertsMngr(IMsgManager msgMngr)
        {
            // Each setting is registered with this module under a numeric key and name, and the
            // given default applies when no stored value exists.
            SrvAddr = new Config<string>(4000, "SrvAddr", "127.0.0.1\\GALTAVAN", this);
            ConnLogin = new Config<string>(4001, "ConnLogin", "galtavansrv", this);
            ConnPass = new Config<string>(4002, "ConnPass", "", this);
            
            SmtpAddr = new Config<string>(16000, "SmtpAddr", "mail.example", this);
            SmtpLogin = new Config<string>(16001, "SmtpLogin", "galtavansrv", this);
            SmtpPass = new Config<string>(16002, "SmtpPass", "", this);
            SmtpFrom = new Config<string>(16003, "SmtpFrom", "galtavan@mail.example", this);

            SMSAddr = new Config<string>(16004, "SMSAddr", "127.0.0.1", this);
            SMSPort = new Config<int>(16005, "SMSPort", 7055, this);
            SMSReplyPort = new Config<int>(16006, "SMSReplyPort", 3000, this);
            SMSCommType = new Config<int>(16007, "SMSCommType", (int)Torlafen.SMS.CommType.TCP, this);
            SMSSenderID = new Config<int>(16008, "SMSSenderID", (int)Torlafen.GSM.SMSSenderID.C35i, this);

            mMsgManager = msgMngr;
        }
        #endregion constructors

        #region module
        public override ModuleType GetModuleType()
        {
            return ModuleType.Alerts;
        }

        /// <summary>
        /// start module action
        /// </summary>
        public override void Start()
        {
            try
            {
                // Set before the sender and block are built, so the alert objects can reach the
                // message manager once they start working.
                AlertObj.MsgManager = mMsgManager;

                mSender = new AlertSender(mMsgManager);
                // The sender must be configured before Init, and it must exist before StartAlerts,
                // which assigns it to the alert block.
                mSender.SetConfiguration(SmtpAddr.Value, SmtpLogin.Value, TTTools.PsswdSupport.Decrypt(SmtpPass.Value), SmtpFrom.Value);
                mSender.SetSMSConfiguration(SMSAddr.Value, SMSPort.Value, SMSReplyPort.Value, SMSCommType.Value, SMSSenderID.Value);

                mSender.SetSleepTimeMS(10);
                mSender.Init();

                // If any step throws, the error is logged and base.Start is skipped, so the module
                // is not marked as started.
                StartAlerts();
            }
            catch (Exception ex)
            {
                LogMgr.Log(LogMgr.LogLevel.Error, ex);
                return;
            }

            base.Start();
        }
        private void StartAlerts()
        {
            // Disposes any block left from an earlier start, so that only one block works at a
            // time.
            if (mAlertBlock != null)
            {
                mAlertBlock.Dispose();
                mAlertBlock = null;
            }

            SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder();
            sb.DataSource = SrvAddr.Value;
            // The connection targets the master catalog; the per-client database names come later
            // with each queued message.
            sb.InitialCatalog = "master";
            sb.UserID = ConnLogin.Value;
            sb.Password = TTTools.PsswdSupport.Decrypt(ConnPass.Value);

            mAlertBlock = new AlertBlock(sb.ConnectionString);
            mAlertBlock.SetSleepTimeMS(10);
            // The sender is assigned before Init so the block can send alerts as soon as it
            // starts.
            mAlertBlock.Sender = mSender;
            mAlertBlock.Init();
        }
        /// <summary>
        /// stop module action
        /// </summary>
        public override void Stop()
        {
            // The base stop runs first; the block is then disposed before the sender it holds.
            base.Stop();

            StopAlertsObj();

                    mSender.Dispose();
                    mSender = null;
        }
        private void StopAlertsObj()
        {
            if (mAlertBlock != null)
            {
                mAlertBlock.Dispose();
                mAlertBlock = null;
            }
        }
        /// <summary>
        /// recalculate module and submodules states
        /// </summary>
        protected override void RecalculateStates()
        {
        }
        #endregion module

        #region message handlers
        /// <summary>
        /// do next message in queue
        /// </summary>
        protected override void DoNextMsg(MsgBox msgBox)
        {
            // Parameters arrive untyped in ParamList and are cast by position, so a sender must
            // supply them in exactly this order and type or the cast throws. Message kinds not
            // listed here are ignored.
            switch (msgBox.Msg)
            {
                case Msg.ParamsChanged:
                    NewParams((string)msgBox.ParamList[0], (List<ParamData>)msgBox.ParamList[1], (DateTime)msgBox.ParamList[2]);
                    break;
                case Msg.FuelChange:
                    NewFuelChange((FuelChangeData)msgBox.ParamList[0]);
                    break;
                case Msg.RouteSummary:
                    NewRouteEnd((Torlafen.SrvTools.RouteSummary)msgBox.ParamList[0]);
                    break;
                case Msg.CardFilesChange:
                    CardFilesChange((MsgCardFileChangeObj)msgBox.ParamList[0]);
                    break;
                case Msg.FuelUsage:
                    FuelUsage((FuelUsage)msgBox.ParamList[0]);
                    break;
                case Msg.DistanceChange:
                    DistanceChange((DistanceCounter)msgBox.ParamList[0]);
                    break;
                case Msg.WorkTimeChange:
                    WorkTimeChange((WorkTime)msgBox.ParamList[0]);
                    break;
                case Msg.OffDevices:
                    OffDevices((List<LastDevConnection>)msgBox.ParamList[0]);
                    break;
                case Msg.UserSMS:
                    SendSMS((string)msgBox.ParamList[0], (int)msgBox.ParamList[1], 
                            (DateTime)msgBox.ParamList[2], (string)msgBox.ParamList[3],
                            (string)msgBox.ParamList[4], msgBox.ParamList[5]);
                    break;
                case Msg.NewNotice:
                    NewNoticeMsg((Torlafen.SrvTools.NewNotice)msgBox.ParamList[0]);
                    break;
                case Msg.DelNotice:
                    DelNoticeMsg((string)msgBox.ParamList[0], (int)msgBox.ParamList[1],
                                 (int)msgBox.ParamList[2]);
                    break;
                case Msg.RefreshDB:
                    RefreshDB((string)msgBox.ParamList[0]);
                    break;
            }
        }
        private void NewParams(string dbName, List<ParamData> list, DateTime measTime)
        {
            // An empty batch queues nothing.
            if (list.Count == 0)
                return;

            MeasureParamsMessage mpm = new MeasureParamsMessage(dbName);
            mpm.Time = measTime;

            // Each parameter is copied into a typed value chosen by its parameter type; types not
            // listed in the switch are left out of the message.
            foreach (ParamData pd in list)
            {
                switch (pd.GetParamType())
                {
                    case Torlafen.DataTypes.ParamTypes.BINARY:
                    case Torlafen.DataTypes.ParamTypes.DIGITAL_INPUT:
                    case Torlafen.DataTypes.ParamTypes.DIGITAL_OUTPUT:
                    case Torlafen.DataTypes.ParamTypes.VIRT_DIGITAL_INPUT:
                        BinaryValue bv = new BinaryValue();
                        bv.IdParameter = pd.GetParamID();
                        bv.Type = pd.GetParamType();
                        // An unboxing cast needs the exact boxed type, so GetParam(0) must return
                        // a bool here, a double for the next group and a long for the group after.
                        bv.Value = (bool)pd.GetParam(0);
                        mpm.Values.Add(bv);
                        break;
                    case Torlafen.DataTypes.ParamTypes.DEPTH:
                    case Torlafen.DataTypes.ParamTypes.VOLUME:
                    case Torlafen.DataTypes.ParamTypes.VOLUME2:
                    case Torlafen.DataTypes.ParamTypes.WEIGHT:
                    case Torlafen.DataTypes.ParamTypes.VIRTUALDEVICE_DOUBLE:
                    case Torlafen.DataTypes.ParamTypes.TEMPERATURE:
                    case Torlafen.DataTypes.ParamTypes.PRESSURE:
                    case Torlafen.DataTypes.ParamTypes.TEMPERATURE_M40100:
                    case Torlafen.DataTypes.ParamTypes.METHANE:
                    case Torlafen.DataTypes.ParamTypes.LPG:
                    case Torlafen.DataTypes.ParamTypes.CAN_RPM:
                    case Torlafen.DataTypes.ParamTypes.CAN_ACCEL_PEDAL_POSITION:
                    case Torlafen.DataTypes.ParamTypes.CAN_FUEL_LEVEL:
                    case Torlafen.DataTypes.ParamTypes.CAN_COOLANT_TEMP:
                    case Torlafen.DataTypes.ParamTypes.SPEED:
                        DoubleValue dv = new DoubleValue();
                        dv.IdParameter = pd.GetParamID();
                        dv.Type = pd.GetParamType();
                        dv.Value = (double)pd.GetParam(0);
                        mpm.Values.Add(dv);
                        break;
                    case Torlafen.DataTypes.ParamTypes.FREQUENCY:
                    case Torlafen.DataTypes.ParamTypes.VIRTUALDEVICE_INT:
                    case Torlafen.DataTypes.ParamTypes.AGGREGATE:
                    case Torlafen.DataTypes.ParamTypes.RPM:    
                        LongValue lv = new LongValue();
                        lv.IdParameter = pd.GetParamID();
                        lv.Type = pd.GetParamType();
                        lv.Value = (long)pd.GetParam(0);
                        mpm.Values.Add(lv);
                        break;
                    case Torlafen.DataTypes.ParamTypes.POSITION:
                        LocationValue dloc = new LocationValue();
                        dloc.IdParameter = pd.GetParamID();
                        dloc.Type = pd.GetParamType();
                        // The position payload is a double array read as latitude at index 0 and
                        // longitude at index 1, so it needs at least two elements.
                        double[] data = (double[])pd.GetParam(0);
                        dloc.Value.Latitude = data[0];
                        dloc.Value.Longitude = data[1];
                        mpm.Values.Add(dloc);
                        break;
                }
            }

            // The whole measurement batch goes to the block as one message sharing a single time
            // stamp.
            mAlertBlock.AddDataToQueue(mpm);
        }
        private void NewFuelChange(FuelChangeData data)
        {
            FuelMessage fm = new FuelMessage(data.DBName);
            fm.Data = data;
            mAlertBlock.AddDataToQueue(fm);
        }
        private void NewRouteEnd(RouteSummary data)
        {
            RouteEndMessage rem = new RouteEndMessage(data.DBName);
            rem.Data = data;
            mAlertBlock.AddDataToQueue(rem);
        }
        private void CardFilesChange(MsgCardFileChangeObj msg)
        {
            // Only these card types trigger a reload of the database's alert data, keyed by base
            // name; other card types are ignored.
            switch (msg.CardType)
            {
                case Torlafen.DataTypes.CardFiles.CF_IDENTYFIKATORY:
                case Torlafen.DataTypes.CardFiles.CF_OBIEKTY:
                case Torlafen.DataTypes.CardFiles.CF_OSOBY:
                case Torlafen.DataTypes.CardFiles.CF_UPRAWNIENIA:
                case Torlafen.DataTypes.CardFiles.CF_HISTORIA_OSOBY_OBIEKTU:
                case Torlafen.DataTypes.CardFiles.CF_GRUPY_OBSERWACJI:
                case Torlafen.DataTypes.CardFiles.CF_REL_OBIEKT_GRUPA_OBSERWACJI:
                case Torlafen.DataTypes.CardFiles.CF_STOP_ALARM:
                case Torlafen.DataTypes.CardFiles.CF_ALERTY:
                    mAlertBlock.RefreshObject(msg.BaseName);
                    break;
            }
        }
        private void FuelUsage(FuelUsage data)
        {
            FuelUsageMessage msg = new FuelUsageMessage(data.DBName);
            msg.Data = data;
            mAlertBlock.AddDataToQueue(msg);
        }
        private void DistanceChange(DistanceCounter data)
        {
            DistanceCounterMessage msg = new DistanceCounterMessage(data.DBName);
            msg.Data = data;
            mAlertBlock.AddDataToQueue(msg);
        }
        private void WorkTimeChange(WorkTime data)
        {
            WorkTimeMessage msg = new WorkTimeMessage(data.DBName);
            msg.Data = data;
            mAlertBlock.AddDataToQueue(msg);
        }
        /// <summary>
        /// Splits the list into one message per run of consecutive entries with the same database
        /// name. For the names A, A, B, A this queues A with two entries, then B with one, then A
        /// again with one, so callers should pass the list grouped by database.
        /// </summary>
        private void OffDevices(List<LastDevConnection> list)
        {
            string baseName = "";
            List<LastDevConnection> data = null;
            
            foreach (LastDevConnection ldc in list)
            {
                if (ldc.DBName != baseName)
                {
                    // The null check skips queuing when the first group begins, because nothing
                    // has been gathered yet.
                    if (data != null)
                    {
                        OffDevicesMessage msg = new OffDevicesMessage(baseName);
                        msg.Data = data;
                        mAlertBlock.AddDataToQueue(msg);
                    }
                    // A fresh list is made for each group, since the list just queued stays
                    // referenced by its message.
                    data = new List<LastDevConnection>();
                    baseName = ldc.DBName;
                }

                data.Add(ldc);
            }

            // Queues the last group; for an empty input list data stays null and nothing is
            // queued.
            if (data != null)
            {
                OffDevicesMessage msg = new OffDevicesMessage(baseName);
                msg.Data = data;
                mAlertBlock.AddDataToQueue(msg);
            }
        }
        private void SendSMS(string dbName, int smsID, DateTime sendTime, string phone, string msg, object sender)
        {
            AlertSMS sms = new AlertSMS();
            // The SMS ID comes from the ticks of the send time converted to local time, so two
            // requests with the same send time get the same ID.
            sms.ID = sendTime.ToLocalTime().Ticks;

            sms.BaseID = smsID;
            // The client ID is the upper-cased database name; a null name throws here.
            sms.ClientID = dbName.ToUpper();
            sms.Confirmed = false;
            sms.HaveResult = false;
            sms.Message = msg;
            sms.Number = phone;
            sms.State = Torlafen.SMS.SMSState.New;
            // The SMS is sent as a user message that waits for a reply with no time limit; the
            // sender object passed in is kept on the SMS unchanged.
            sms.WaitForReply = true;
            sms.WaitEternity = true;
            sms.Sender = sender;
            sms.Type = Torlafen.DataTypes.SMSType.USER;
            // Goes directly to the sender rather than through the alert block queue.
            mSender.SendUserSMS(sms);
        }
        private void NewNoticeMsg(NewNotice msg)
        {
            mAlertBlock.AddNewNotice(msg);
        }
        private void DelNoticeMsg(string baseName, int idMo, int idNotice)
        {
            mAlertBlock.DelNotice(baseName, idMo, idNotice);
        }
        /// <summary>
        /// Reloads the alert data for one database through the same block call that card-file
        /// changes use.
        /// </summary>
        private void RefreshDB(string baseName)
        {
            mAlertBlock.RefreshObject(baseName);
        }
        #endregion message handlers
    }
}
