/*
 * Maintains a client connection for diagnostic traffic and turns incoming messages into typed
 * events. Three flags and a parameter array record which diagnostic views are on, and
 * NewConnectionAccepted sends an enable request for each set flag, so the views come back after a
 * reconnect. Request methods go through Transaction, which registers the expected reply type,
 * sends, and blocks on an AutoResetEvent until ProcessMessage hands over a reply of exactly that
 * type or the timeout passes. Transactions share one pending-type field, one result field and one
 * event. Messages not claimed by a transaction are dispatched by type to their event, and are
 * dropped when nobody subscribes.
 */
using Shared.Communication3;
using FentaTo;
using FentaTo.Communication;
using FentaTo.Log;
using System.Threading;
using System;
using Torlafen.DataTypes;
using Torlafen;
using Torlafen.ClientConn;

namespace Torlafen.Kernel
{
    /// <summary>
    /// DiagnosticConnection is Galtavanger CLI Client for Diagnostic Communication in Galtavanger Communication channel
    /// </summary>
    public class DiagConn2 : GaltavanCliMgr
    {
        public delegate void ConnectionErrorDelegate(ConnectionErrorCodes errCode);

        /// <summary>
        /// Raised for MSG_DeviceDataPacket with the device type, serial number and raw payload.
        /// </summary>
        public delegate void DevDataMessageDelegate(DeviceType type, ulong sn, byte[] data);

        public delegate void DevFramesMessageDelegate(MSG_DevDataFilter option, byte[] devData);

        public delegate void DevInfoMessageDelegate(DevDataType type, MsgList<MSG_DeviceInfo> devData);

        /// <summary>
        /// statusData is the packet's aggregation list for DevDataType.AggregStatusList and a
        /// single status for DevDataType.AggregStatus; subscribers tell them apart by type.
        /// </summary>
        public delegate void AggregStatusMessageDelegate(DevDataType type, object statusData);

        /// <summary>
        /// status carries the packet's S_Sended value for data item id of device sn.
        /// </summary>
        public delegate void SendDevDataInfoMessageDelegate(DeviceType type, ulong sn, int id, bool status);

        /// <summary>
        /// The three Enable flags are replayed by NewConnectionAccepted;
        /// EnabledDiagnosticViewResponse and GetDeviceInfoList update them, and callers may set
        /// them before a connection exists.
        /// </summary>
        public bool EnableAggView;

        public bool EnableDevInfoView;

        public bool EnableDevDataView;

        /// <summary>
        /// Parameters replayed with the DevFramesView request; null when the last such request
        /// carried none.
        /// </summary>
        private long[] ViewParams;

        /// <summary>
        /// Exact runtime type of the reply the current Transaction waits for; null when no
        /// transaction is pending, which makes ProcessMessage dispatch every message as an event.
        /// </summary>
        private Type TransactionResponseType;

        /// <summary>
        /// Reply captured by ProcessMessage for the waiting Transaction; reset to null at the start
        /// of each transaction.
        /// </summary>
        private MsgBase TransactionResponseObject;

        /// <summary>
        /// Signalled by ProcessMessage when the awaited reply arrives; starts unsignalled.
        /// </summary>
        private AutoResetEvent TransactionAutoEvent = new AutoResetEvent(false);

        public event SendDevDataInfoMessageDelegate SendDevDataInfoMessageEvent;

        /// <summary>
        /// Static, so changing it affects the wait of every instance.
        /// </summary>
        public static TimeSpan TransactionTimeOut = TimeSpan.FromSeconds(15.0);

        public event ConnectionErrorDelegate ErrorProcessEvent;

        public event DevFramesMessageDelegate DevFramesMessageEvent;

        public event DevInfoMessageDelegate DevInfoMessageEvent;

        public event DevDataMessageDelegate DevDataMessageEvent;

        public event AggregStatusMessageDelegate AggregStatusMessageEvent;

        ///<summary>
        ///Creates 
        ///</summary>
        public DiagConn2():base("DiagConn2")
        {
        }


        /// <summary>
        /// True while at least one handler is attached to AggregStatusMessageEvent.
        /// </summary>
        public bool IsAggregStatusListened
        {
            get { return AggregStatusMessageEvent != null; }
        }

        #region Overriden Handlers

        ///<summary>
        /// NewConnectionAccepted this function should cover all application logic over in new connection
        ///</summary>
        protected override void NewConnectionAccepted()
        {
            // Requests are sent without waiting for replies, so this handler does not block; the
            // order is aggregation status, device frames with the stored parameters, then device
            // info.
            if (EnableAggView)
            {
                EnabledDiagnosticView(true, ViewType.AggregStatus, null);
            }
            if (EnableDevDataView)
            {
                EnabledDiagnosticView(true, ViewType.DevFramesView, ViewParams);
            }
            if (EnableDevInfoView)
            {
                EnabledDiagnosticView(true, ViewType.DevInfoView, null);
            }
        }

        protected override void ProcessMessage(MsgBase msg, CommClient cc)
        {
            // Checked first so the awaited reply wakes Transaction instead of raising an event.
            // The type is cleared before Set, so a second message of that type is dispatched
            // normally. The comparison uses the exact type, so a derived message type does not
            // match.
            if (TransactionResponseType != null && msg.GetType() == TransactionResponseType)
            {
                TransactionResponseType = null;
                TransactionResponseObject = msg;
                TransactionAutoEvent.Set();
                return;
            }

            // Each branch raises its event only when it has subscribers; otherwise the message is
            // ignored. Branches are tested in order, so a message matches the first type it is an
            // instance of.
            if (msg is MSG_DeviceInfoLstPacket)
            {
                if (DevInfoMessageEvent != null)
                {

                    MSG_DeviceInfoLstPacket lstPacImsg = msg as MSG_DeviceInfoLstPacket;

                    DevInfoMessageEvent(DevDataType.DeviceInfoList, lstPacImsg.S_DevList);
                }
            }
            else if (msg is MSG_DeviceDataPacket)
            {
                if (DevDataMessageEvent != null)
                {
                    MSG_DeviceDataPacket devDataPacImsg = msg as MSG_DeviceDataPacket;

                    Logs.Log(Logs.LogLevel.Debug, "DiagConnection: Process message {0}", devDataPacImsg.ToString());

                    DevDataMessageEvent(devDataPacImsg.DevType, devDataPacImsg.S_SerialNr, devDataPacImsg.S_DeviceData);
                }
            }
            else if (msg is MSG_DeviceFramesPacket)
            {
                if (DevFramesMessageEvent != null)
                {

                    MSG_DeviceFramesPacket devDataPacImsg = msg as MSG_DeviceFramesPacket;

                    Logs.Log(Logs.LogLevel.Debug, "DiagConnection: Process message {0}", devDataPacImsg.ToString());

                    DevFramesMessageEvent(devDataPacImsg.S_Filter, devDataPacImsg.S_Data);
                }
            }
            else if (msg is MSG_AggregStatusLstPacket)
            {
                if (AggregStatusMessageEvent != null)
                {
                    MSG_AggregStatusLstPacket aggrStatusLstPacImsg = msg as MSG_AggregStatusLstPacket;

                    Logs.Log(Logs.LogLevel.Debug, "DiagConnection: Process message {0}",
                             aggrStatusLstPacImsg.ToString());

                    AggregStatusMessageEvent(DevDataType.AggregStatusList, aggrStatusLstPacImsg.S_AggList);
                }
            }
            else if (msg is MSG_AggregStatusMsgPacket)
            {
                if (AggregStatusMessageEvent != null)
                {
                    MSG_AggregStatusMsgPacket aggrStatusMsgPacImsg = msg as MSG_AggregStatusMsgPacket;

                    Logs.Log(Logs.LogLevel.Debug, "DiagConnection: Process message {0}",
                             aggrStatusMsgPacImsg.ToString());

                    AggregStatusMessageEvent(DevDataType.AggregStatus, aggrStatusMsgPacImsg.S_AggregStatus);
                }
            }

            else if (msg is MSG_SendDeviceDataInfo)
            {
                if (SendDevDataInfoMessageEvent != null)
                {
                    var message = msg as MSG_SendDeviceDataInfo;

                    Logs.Log(Logs.LogLevel.Debug, "DiagConnection: Process message {0}", message.ToString());

                    SendDevDataInfoMessageEvent(message.DevType, message.S_SerialNo, message.S_DataId,
                                                message.S_Sended);
                }
            }
        }

        ///<summary>
        ///Executes 
        ///</summary>
        ///<param name="enable"></param>
        ///<param name="view"></param>
        ///<param name="param"></param>
        private void EnabledDiagnosticView(bool enable, ViewType view, long[] param)
        {
            // Builds the same enable request as EnabledDiagnosticViewT but sends it without
            // waiting and without updating the Enable flags or ViewParams. Each value in param
            // becomes one MSG_EnableViewParam; a null param leaves S_Params null.
            MSG_EnableViewReq msg = new MSG_EnableViewReq();
            msg.S_Enable = enable;
            msg.EnablingViewType = view;
            msg.S_Params = null;
            if (param != null)
            {
                msg.S_Params = new MsgList<MSG_EnableViewParam>();
                foreach (long parItem in param)
                {
                    msg.S_Params.Add(new MSG_EnableViewParam(parItem));
                }
            }

            SendMsg(msg);
        }

        ///<summary>
        ///Executes 
        ///</summary>
        ///<param name="responseMsg"></param>
        ///<param name="requestMsg"></param>
        ///<returns></returns>
        private bool EnabledDiagnosticViewResponse(MSG_EnableViewRep responseMsg, MSG_EnableViewReq requestMsg)
        {
            // Copies the requested state into the matching flag once any reply has arrived, then
            // returns the server's S_Accepted; view types other than the three listed change no
            // flag.
            if (requestMsg == null || responseMsg == null)
            {
                return false;
            }

            switch (requestMsg.EnablingViewType)
            {
                case ViewType.AggregStatus:
                    EnableAggView = requestMsg.S_Enable;
                    break;
                case ViewType.DevInfoView:
                    EnableDevInfoView = requestMsg.S_Enable;
                    break;
                case ViewType.DevFramesView:
                    EnableDevDataView = requestMsg.S_Enable;
                    // A non-empty parameter list is copied into a new array; an absent or empty
                    // list clears ViewParams.
                    if (requestMsg.S_Params != null && requestMsg.S_Params.Count > 0)
                    {
                        ViewParams = new long[requestMsg.S_Params.Count];
                        for (int i = 0; i < requestMsg.S_Params.Count; i++)
                        {
                            ViewParams[i] = requestMsg.S_Params[i].Param;
                        }
                    }
                    else
                    {
                        ViewParams = null;
                    }

                    break;
            }

            return responseMsg.S_Accepted;
        }

        ///<summary>
        ///Executes 
        ///</summary>
        ///<param name="msgRequest"></param>
        ///<param name="responseMsgType"></param>
        ///<returns></returns>
        private MsgBase Transaction(MsgBase msgRequest, Type responseMsgType)
        {
            // Reset comes first so a Set left over from an earlier reply can't end the wait early.
            // The expected type is stored before sending so that a reply arriving immediately is
            // still recognised.
            TransactionAutoEvent.Reset();
            TransactionResponseType = responseMsgType;
            TransactionResponseObject = null;

            Logs.Log(Logs.LogLevel.Debug, "Sending Trnsaction Msg. RequestMsg={0}", msgRequest.ToString());
            if (!SendMsg(msgRequest))
            {
                Logs.Log(Logs.LogLevel.Error, "Can't send request {0}, connection state {1}", msgRequest.ToString(),
                         IsConnected);
                // Clearing the type after a failed send stops a later message of that type from
                // being taken as this transaction's reply.
                TransactionResponseType = null;
                return null;
            }

            // Waits at most TransactionTimeOut (15 seconds by default). On timeout the type is
            // cleared so a late reply goes to ProcessMessage's normal handling; if it arrives
            // before the clear, the event it sets is reset when the next transaction starts.
            if (TransactionAutoEvent.WaitOne(TransactionTimeOut, false))
            {
                Logs.Log(Logs.LogLevel.Debug, "Received Trnsaction Msg. ResponseMsg={0}",
                         TransactionResponseObject.ToString());
                return TransactionResponseObject;
            }
            else
            {
                Logs.Log(Logs.LogLevel.Error, "Transaction Msg timeout. ExpectedMsg={0}",
                         TransactionResponseType == null ? "" : TransactionResponseType.ToString());
                TransactionResponseType = null;
                return null;
            }
        }

        #endregion

        #region Requests & Responses Processing

        ///<summary>
        ///Executes 
        ///</summary>
        ///<param name="enable"></param>
        ///<param name="view"></param>
        ///<param name="param"></param>
        ///<returns></returns>
        public bool EnabledDiagnosticViewT(bool enable, ViewType view, long[] param)
        {
            // Unlike EnabledDiagnosticView, waits for the MSG_EnableViewRep reply and, on
            // receiving it, records the requested state in the Enable flags and ViewParams. False
            // on timeout, failed send or a refused request.
            MSG_EnableViewReq msgReq = new MSG_EnableViewReq();
            msgReq.S_Enable = enable;
            msgReq.EnablingViewType = view;
            msgReq.S_Params = null;
            if (param != null)
            {
                msgReq.S_Params = new MsgList<MSG_EnableViewParam>();
                foreach (long parItem in param)
                {
                    msgReq.S_Params.Add(new MSG_EnableViewParam(parItem));
                }
            }
            // The cast cannot fail on a non-null result, because Transaction returns only a
            // message whose type equals the one it registered.
            MSG_EnableViewRep msgRep = (MSG_EnableViewRep) Transaction(msgReq, typeof (MSG_EnableViewRep));
            return msgRep != null && EnabledDiagnosticViewResponse(msgRep, msgReq);
        }

        ///<summary>
        ///Executes 
        ///</summary>
        ///<returns></returns>
        public bool GetDeviceInfoList()
        {
            // Any reply of type MSG_DeviceInfoLstRep counts as success and its content is not read
            // here. EnableDevInfoView is turned on so NewConnectionAccepted asks for the device
            // info view after a reconnect.
            MSG_DeviceInfoLstReq msgReq = new MSG_DeviceInfoLstReq();
            if (Transaction(msgReq, typeof (MSG_DeviceInfoLstRep)) != null)
            {
                EnableDevInfoView = true;
                return true;
            }
            else
            {
                return false;
            }
        }

        ///<summary>
        ///Executes 
        ///</summary>
        ///<param name="dbName"></param>
        ///<returns></returns>
        public bool SetDevInfoDBFilter(string dbName)
        {
            // Success needs both a reply within the timeout and S_Status true in it.
            MSG_DeviceInfoDBFilterReq msgRequest = new MSG_DeviceInfoDBFilterReq();
            msgRequest.S_DBName = dbName;
            MSG_DeviceInfoDBFilterReply msgResponse =
                (MSG_DeviceInfoDBFilterReply) Transaction(msgRequest, typeof (MSG_DeviceInfoDBFilterReply));
            return msgResponse != null && msgResponse.S_Status;
        }



        /// <summary>
        /// Asks the server to recalculate aggregation aggId of the module from the given time;
        /// false on a timeout or when the server refuses.
        /// </summary>
        public bool RecalculateAggreg(string baseName, int aggId, AggregationModules module, DateTime from, int idDBUser)
        {
            Torlafen.CliSrvComm.RecalcAggregPacket msgReq = new Torlafen.CliSrvComm.RecalcAggregPacket();
            // The module enum travels as its integer value.
            msgReq.S_AggregType = (int)module;
            msgReq.S_BaseName = baseName;
            msgReq.S_AggregID = aggId;
            msgReq.S_RecalcDate = from;
            msgReq.S_IdDBUser = idDBUser;
            Torlafen.CliSrvComm.RecalcAggregReply msgRep = (Torlafen.CliSrvComm.RecalcAggregReply) Transaction(msgReq, typeof (Torlafen.CliSrvComm.RecalcAggregReply));
            return msgRep != null && msgRep.S_Accepted;
        }

        /// <summary>
        /// Queues data for device sn; its delivery comes later as SendDevDataInfoMessageEvent.
        /// False on a timeout or when the server refuses.
        /// </summary>
        public bool SendDeviceDataRequest(ulong sn, DeviceType type, int dataId, byte[] data)
        {
            Torlafen.CliSrvComm.SendDeviceDataRequest msgReq = new Torlafen.CliSrvComm.SendDeviceDataRequest();
            // The device type travels as its integer value, and data goes unchanged as the binary
            // payload.
            msgReq.S_DevType = (int)type;
            msgReq.S_SerialNo = sn;
            msgReq.S_DataId = dataId;
            msgReq.S_DataBin = data;
            Torlafen.CliSrvComm.SendDeviceDataReply msgRep = (Torlafen.CliSrvComm.SendDeviceDataReply) Transaction(msgReq, typeof (Torlafen.CliSrvComm.SendDeviceDataReply));
            return msgRep != null && msgRep.S_Status;
        }

        /// <summary>
        /// Asks the server for the stored frames of one device in the filter's range; the frames
        /// come later as DevFramesMessageEvent with the same filter. False when it can't be sent.
        /// </summary>
        public bool GetDeviceData(MSG_DevDataFilter filter)
        {
            // The filter itself is the message; nothing is registered with Transaction, so this
            // call returns as soon as SendMsg does.
            return SendMsg(filter);
        }

        #endregion // Requests & Responses Processing
    }
}
