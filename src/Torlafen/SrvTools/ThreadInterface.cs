/*
 * Declares the numbering that the server's modules share and the contracts they use to reach each
 * other. ModuleType identifies a module and Msg a message kind. Both add alias names that share
 * numbers with existing members, so code written against other names compiles to the same values.
 * The interfaces define how modules send messages, ask for state, reconfigure, load device
 * configuration, check licence keys and queue database data.
 */
using System;
using System.Collections.Generic;
using Torlafen.CliSrvComm;

namespace Torlafen.SrvTools
{
    /// <summary>
    /// Members without an explicit value continue from the previous one: None is 0, All 1, Manager
    /// 2, and so on up to Alerts at 21, so inserting a member renumbers every later one. Because
    /// several names share a number, Enum.ToString on such a value may return any of them, which
    /// affects the thread names and log lines ModuleBase builds from GetModuleType.
    /// </summary>
    public enum ModuleType
    {
        None = 0,
        All,
        Manager,
        Diagnostic,
        DatabaseMgr,
        DataArchiving,
        Agregation,
        MMCCollector,
        ClientMsgProcessor,
        DevGosafeTK,
        DevG626,
        DevTeltonika,
        DevGosafePersonal,
        DevSatDog,
        DevStepp,
        DevVT3xx,
        DevGosafe,
        DevInventia,
        DevEyetekOn,
        DevEyetekOff,
        DevRPK,
        Alerts,
        // Device modules of another product that DeviceBase and TcpDevice name; no module here
        // has these types (numbered apart from this server's modules).
        Device_Atrack = 100, Device_ADM, Device_Coban, Device_ParkerJu, Device_Ruptela, Device_MLP,
        Device_Globalsat, Device_Gosafe, TSPHome_Camelot, ParkingSensor_POSC, ParkingSensor_Sescoi,
        ParkingSensor_Magnetic,
        // Other names the client, diagnostic and MMC servers use for this server's modules.
        CliMsgProc = ClientMsgProcessor, ClientMsgProc = ClientMsgProcessor, ASDiagnostic = Diagnostic,
        DbProcessor = DatabaseMgr, Sender = DatabaseMgr, AggregMng = Agregation, SourceDataRep = DataArchiving,
        NoticeProcessor = Alerts, NO_MODULE = None,
        // The diagnostic server asks its "mobile" submodule for the device lists: here every
        // device module answers (TcpDevice), so it names them all.
        DiagSubMobile = All,
        // Modules of the metering product that ClientMsg and DiagClient name; no module here has
        // these types (numbered apart from this server's modules).
        ALS4m2_Protocol = 200, ALS4m4_Protocol, AlarmSndProtocol, LunarProtocol, MercuryProtocol, GlobitProtocol,
        VzljotProtocol, USPD_DremlUgaProtocol, uspdk3t_mercury, USPDGurtam16k4, USPD_SK3T_VzljotProtocol,
        USPD_SK3T_MercuryProtocol, DiagSubRelay, DiagSubChem, DiagSubDistPt, DiagSubMedical, DiagSubClima,
        DiagSubWeight, DiagSubDistVl, DiagSubPwB, DiagSubFA
    }

    public static class MinAppVersion
    {
        public const int MinVersion = 160;
    }
    
    /// <summary>
    /// Numbered from 0 in declaration order, so MMCFileParseEnd is 0, CreateUser 19 and
    /// NewParamsListUpdated 46. Adding a member before the alias block shifts every later number.
    /// </summary>
    public enum Msg
    {
        MMCFileParseEnd = 0,

        CardFilesChange,
        NewMMCFile,
        ModifyMMCFileInfo,

		ReadModuleState,
		ModuleState,

        GetSourceStoreDeviceLst,
        SourceStoreDeviceLst,

        GetSourceStoreData,
        SourceStoreData,
        SaveDataToSourceStore,

        GetDevicesInfo,
        DevicesInfo,
        DeviceInfo,

        DeviceData,
        NewFrameRecive,

        SendDataToDevice,
        SendDataToDeviceResult,

        OffDevices,

        CreateUser,
        ModifyUser,
        DeleteUser,

        DeviceChange,
        ParamsChanged,
        NewDatabaseList,

        RecalculateAggreg,
        RecalculateAggregDedicated,

        GetAggregStatus,
        AggregStatusList,
        AggregStatus,

        FuelChange,
        RouteSummary,
        AreaAggTime,
        FuelUsage,
        DistanceChange,
        WorkTimeChange, 

        GetDevCfgClone,
        DevCfgClone,
        RecalcParam,

        UserSMS,
        UserSMSConfirm,
        UserSMSReply,

        NewNotice,
        DelNotice,

		RefreshDB,        

        Log,
        // A measured object's parameter list changed (ClientMsgSrv takes the notice and ignores it).
        NewParamsListUpdated,
        // Other names the modules use for these messages (same numbers).
        SAVE_FRAME = SaveDataToSourceStore, ArchiveData = SaveDataToSourceStore,
        REQ_DEVLIST = GetSourceStoreDeviceLst, REP_DEVLIST = SourceStoreDeviceLst,
        REQ_DEVDATA = GetSourceStoreData, REP_DEVDATA = SourceStoreData,
        DevInfo = DeviceInfo, DATA_RECEIVED = SourceStoreData,
        ADD_USER = CreateUser, MOD_USER = ModifyUser, DEL_USER = DeleteUser,
        MMC_RCV_INCOMING = NewMMCFile, MOD_MMC_INFO = ModifyMMCFileInfo,
        PARAM_RECALC = RecalcParam, PARAM_RECALC_CLONE = DevCfgClone, MSG_GetCfgClone = GetDevCfgClone, MSG_SetCfgClone = DevCfgClone,
        POST_NEWDATA = ParamsChanged, REFRESH_AVAILDBS = NewDatabaseList,
        MSG_Devices_Request = GetDevicesInfo, MSG_Devices_Info = DevicesInfo,
        MSG_SendDataToDevice = SendDataToDevice, MSG_SendDataToDevice_Confirm = SendDataToDeviceResult,
        MSG_DeviceHasBeenChanged = DeviceChange, MSG_Device_Connectivity_Change = DeviceInfo,
        MSG_DataForTestUse = NewFrameRecive, FRAME_DATA = DeviceData, MSG_WorkReportr = WorkTimeChange,
        // ... the client message server (ClientMsgSrv, ClientMsg),
        EndMMCFileParse = MMCFileParseEnd, CardFileModify = CardFilesChange,
        AddUser = CreateUser, ModUser = ModifyUser, DelUser = DeleteUser,
        SrvReplyAddUserMsg = CreateUser, SrvReplyModUserMsg = ModifyUser, SrvReplyDelUserMsg = DeleteUser,
        NewParamsDataUpdated = ParamsChanged, UpdateDeviceCache = DeviceChange, RecalcParamRequest = RecalcParam,
        NewUserSMS = UserSMS, UserSMSSConfirm = UserSMSConfirm, NewNotiForOperator = NewNotice, DelNotiForOperator = DelNotice,
        // ... the diagnostic server (DiagSrv, DiagClient),
        cGetDBFilter = GetDevicesInfo, SrvDiagnDevInfoListReply = DevicesInfo, SrvDiagnDevInfoReply = DeviceInfo,
        cGetDevData = GetSourceStoreData, SrvDiagnSourceDataReply = SourceStoreData, SrvDiagnOldSourceDataReply = DeviceData,
        cSendDevData = SendDataToDevice, SrvDiagnDevDataInfo = SendDataToDeviceResult,
        cPopulateAggregLst = GetAggregStatus, AggregStatusPacket = AggregStatus, cRecalcAggreg = RecalculateAggregDedicated,
        // ... and the MMC collector (MMCClient).
        NewUploadFileNotify = NewMMCFile
    }
	
	public interface IReconfiguration
    {
		System.Configuration.KeyValueConfigurationCollection GetConfiguration ();
		void Reconfiguration(ModuleType moduleType);
    }

    public interface IMsgManager
    {
        void SendToModuleType(ModuleType mType, Msg msg, params object[] paramList);
		void SendToAllModules(ModuleType skipedModuleType, Msg msg, params object[] paramList);
    }

	public interface IModuleType
    {
        ModuleType GetModuleType();
    }

    public interface IModuleStateManager
    {
        void GetStateOfModule(ModuleType mType);
        void GetStateOfModules(ModuleType skipedModuleType);
    }

    public interface IDBDevConfig
    {
      
        /// <summary>
        /// Each method takes two lookup tables, one keyed by ByDBID and one keyed by a 64-bit
        /// number holding lists of DeviceCfg, and reports its outcome as a bool.
        /// </summary>
        bool GetDevicesConfig(ModuleType moduleType, 
		                      Dictionary<ByDBID, DeviceCfg> devicesBDB, 
							  Dictionary<UInt64, List<DeviceCfg>> devicesBMSN);
		
		bool GetDeviceConfig  (ModuleType moduleType, 
							    DeviceCfg  devCfg,
								Dictionary<ByDBID, DeviceCfg> devicesBDB, 
								Dictionary<UInt64, List<DeviceCfg>> devicesBMSN);
		
		bool AddDeviceConfig(ModuleType moduleType, Int32 deviceID, string dbName,
							 Dictionary<ByDBID, DeviceCfg> devicesBDB, 
							Dictionary<UInt64, List<DeviceCfg>> devicesBMSN);
    }
	
	public interface ILicenceMngr
    {
        /// <summary>
        /// The login is passed by reference, so the check can both read and replace it. Client
        /// name, licence id and base name come back through out parameters.
        /// </summary>
        AuthorizationStatus TestLicenceKey(string key, ref string login, ModuleType fromModule
            , out string clientName, out string licenseID, out string baseName);

		AuthorizationStatus TestLicenceKeyDiag(string liceseKey, ModuleType fromModule, string baseName
            , out string clientName, out string licenseID);

        void DeactiveLicenceKey(string key, ModuleType fromModule);
    }
	
	/// <summary>
	/// ModuleBase already has a public ProcessMsg and GetModuleType with these signatures, so a
	/// module derived from it can declare this interface without writing new members.
	/// </summary>
	public interface IMsgProcessing: IModuleType
    {
		 void ProcessMsg( Msg msg, params object[] paramList );
    }
	
    public interface IDBData
    {
        void AddDataToQueue(DBDataPacket dataPacket);
        int GetDataQueueCount();
    }}
