/*
 * Keeps a device module's database configuration and its runtime device records in step. On Start
 * the configuration is loaded into two maps, one by database id and one by serial number. Each
 * configuration is then attached to a DevInfo record kept per serial, and stored per-record data
 * is reloaded. Device-change messages refresh one configuration and repeat that attachment pass,
 * and SerialChecking folds a newly identified record into the record that already owns its serial.
 * Subclasses create the record objects through GetDevInfo and can hook ClearStore,
 * StoredConfirmation and CopyDevCfgToDevInfo.
 */
using System;
using System.Collections.Generic;
using Torlafen.SrvTools;
using Torlafen.DataTypes;

namespace Torlafen.ASDevices
{
    public abstract class DeviceBase : ModuleBase
    {
		protected readonly Dictionary<ByDBID, DeviceCfg> DevicesCfgByDB = new Dictionary<ByDBID, DeviceCfg>();
		/// <summary>
		/// One serial can have several configurations here, one per database; CopyDevCfgToDevInfo
		/// tells them apart by DatabaseInfo.ID.
		/// </summary>
		protected Dictionary<UInt64, List<DeviceCfg>> DevicesCfgByMSN = new Dictionary<UInt64, List<DeviceCfg>>();
        /// <summary>
        /// Packets wait here until their StoredDataConfirmation leaves None; CheckConfirmationList
        /// then reports them through StoredConfirmation and removes them.
        /// </summary>
        protected readonly List<DBDataPacket> ConfirmationList = new List<DBDataPacket>();
        protected readonly IMsgManager MsgManager;
        protected readonly IDBDevConfig DBDevCfg;
        protected readonly IDBData DBData;
        /// <summary>
        /// Runtime records per serial: at most one per database configuration found by
        /// CopyDevCfgToDevInfo, plus records whose DevCfg is null, such as a connection that
        /// reported a serial with no configuration.
        /// </summary>
        protected readonly Dictionary<UInt64, List<DevInfo>> DevInfoList = new Dictionary<UInt64, List<DevInfo>>();

        /// <summary>
        /// Must return a new record on every call, because CopyDevCfgToDevInfo adds each result to
        /// a list; TcpDevice casts the result to TcpDevInfo.
        /// </summary>
        protected abstract DevInfo GetDevInfo();

        protected DeviceBase(IMsgManager msgManager, IDBDevConfig dbDevCfg, IDBData dbData)
        {
            MsgManager = msgManager;
            DBDevCfg = dbDevCfg;
            DBData = dbData;
        }

        /// <summary>
        /// Maps a module type to its device type byte (the Device table's globalTypeId). Module types
        /// not listed here map to 0.
        /// </summary>
        public static byte GetDeviceGlobalID(ModuleType mType)
        {
            switch (mType)
            {
                case ModuleType.Device_Atrack: return (byte)DeviceType.Atracker;
                case ModuleType.Device_ADM: return (byte)DeviceType.Adm;
                case ModuleType.Device_Coban: return (byte)DeviceType.Cobann;
                case ModuleType.Device_ParkerJu: return (byte)DeviceType.ParkerJuniorr;
                case ModuleType.Device_Ruptela: return (byte)DeviceType.Ruptela;
                case ModuleType.Device_MLP: return (byte)DeviceType.Element;
                case ModuleType.Device_Globalsat: return (byte)DeviceType.Globall;
                case ModuleType.Device_Gosafe: return (byte)DeviceType.Goo;
                case ModuleType.TSPHome_Camelot: return (byte)DeviceType.TSPHomeCamelotDevice;
                case ModuleType.ParkingSensor_POSC: return (byte)DeviceType.ParkingSensorOsmium;
                case ModuleType.ParkingSensor_Sescoi: return (byte)DeviceType.ParkingSensorSescoi;
                case ModuleType.ParkingSensor_Magnetic: return (byte)DeviceType.ParkingSensorMagnetic;
                // This server's own device modules.
                case ModuleType.DevGosafe: return (byte)DeviceType.Gosafe;
                case ModuleType.DevGosafeTK: return (byte)DeviceType.GosafeTK;
                case ModuleType.DevGosafePersonal: return (byte)DeviceType.GosafePersonal;
                case ModuleType.DevG626: return (byte)DeviceType.G626;
                case ModuleType.DevTeltonika: return (byte)DeviceType.TelWin;
                case ModuleType.DevSatDog: return (byte)DeviceType.SatDog;
                case ModuleType.DevStepp: return (byte)DeviceType.Stepp;
                case ModuleType.DevVT3xx: return (byte)DeviceType.VT300;
                case ModuleType.DevInventia: return (byte)DeviceType.Inventia;
                case ModuleType.DevEyetekOn: return (byte)DeviceType.EyeTekOnline;
                case ModuleType.DevEyetekOff: return (byte)DeviceType.EyeTekOffline;
                case ModuleType.DevRPK: return (byte)DeviceType.RPK;
                default: return 0;
            }
        }

        /// <summary>
        /// Module types that GetDeviceGlobalID does not list come out as (DeviceType)0.
        /// </summary>
        public static DeviceType GetDeviceType(ModuleType mType)
        {
            return (DeviceType)GetDeviceGlobalID(mType);
        }

        public DeviceType GetDeviceType() { return (DeviceType)GetDeviceGlobalID(GetModuleType()); }

        public override void Start()
        {
            // The order matters: the maps must be filled before records are built from them, and
            // the records must exist before LoadStoredDIData loads into them; base.Start runs
            // last. A false result from GetDevicesConfig aborts Start with an exception.
            if (!DBDevCfg.GetDevicesConfig(GetModuleType(), DevicesCfgByDB, DevicesCfgByMSN))
                throw new Exception("GetDevicesConfig failed ...");
            CopyDevCfgToDevInfo();
            LoadStoredDIData();
            base.Start();
        }

        /// <summary>
        /// Calls LoadData on every non-null record, then the ClearStore hook, which does nothing
        /// here.
        /// </summary>
        protected void LoadStoredDIData()
        {
            foreach (List<DevInfo> dil in DevInfoList.Values)
            {
                if (dil == null)
                    continue;

                foreach (DevInfo di in dil)
                {
                    if (di == null)
                        continue;
                    di.LoadData();
                }
            }
            ClearStore();
        }
        /// <summary>
        /// Mirror of LoadStoredDIData, calling StoreData on every non-null record; TcpDevice calls
        /// it from Stop.
        /// </summary>
        protected void StoreDIData()
        {
            foreach (List<DevInfo> dil in DevInfoList.Values)
            {
                if (dil == null)
                    continue;

                foreach (DevInfo di in dil)
                {
                    if (di == null)
                        continue;
                    di.StoreData();
                }
            }
        }

        protected virtual void ClearStore() { }

        protected void CheckConfirmationList()
        {
            // Removes items while walking by index; the i-- keeps the next item from being
            // skipped. For [A confirmed, B], A goes at i=0, i drops to -1 and steps back to 0, so
            // B is checked next.
            for (int i = 0; i < ConfirmationList.Count; i++)
            {
                DBDataPacket dbp = ConfirmationList[i];
                if (dbp.StoredDataConfirmation == DBDataPacket.ConfirmationType.None)
                    continue;
                StoredConfirmation(dbp.FromDevice.GetSNKey(), dbp);
                ConfirmationList.Remove(dbp);
                i--;
            }
        }
        protected virtual void StoredConfirmation(UInt64 sn, DBDataPacket dbPacket) { }

        protected override void DoNextMsg(ModuleBase.MsgBox msgBox)
        {
            // The ParamList casts assume each sender puts the values in this order and with these
            // types.
            switch (msgBox.Msg)
            {
                case Msg.MSG_DeviceHasBeenChanged:
                    DoDeviceChange((string)msgBox.ParamList[0], (int)msgBox.ParamList[1]); break;
                case Msg.MSG_GetCfgClone:
                    GetCfgClone((ulong)msgBox.ParamList[0], (string)msgBox.ParamList[1]); break;
            }
        }

        private void DoDeviceChange(string dbName, int idDevice)
        {
            // Upper-cased because the comparison below is case-sensitive, so it only matches
            // database names stored in upper case.
            dbName = dbName.ToUpper();
            // LockerWork is also held by TcpDevice while it lists, sends and reads, so the maps
            // are not changed under those passes.
            lock (LockerWork)
            {
                DeviceCfg ba1dcfg = null;
                foreach (DeviceCfg dcfg in DevicesCfgByDB.Values)
                {
                    if (dcfg.IDinDB == idDevice && dcfg.DatabaseInfo.Name == dbName)
                    {
                        ba1dcfg = dcfg;
                        break;
                    }
                }
                // An unknown database id and name pair adds a new configuration; a known one is
                // reloaded in place. The attachment pass after it then creates, relinks or drops
                // records to match.
                if (ba1dcfg == null)
                    DBDevCfg.AddDeviceConfig(GetModuleType(), idDevice, dbName, DevicesCfgByDB, DevicesCfgByMSN);
                else
                    DBDevCfg.GetDeviceConfig(GetModuleType(), ba1dcfg, DevicesCfgByDB, DevicesCfgByMSN);
                CopyDevCfgToDevInfo();
            }
        }

        private void GetCfgClone(ulong sn, string dbName)
        {            
            // Only the first configuration whose database name matches, ignoring case, is sent to
            // DatabaseMgr; an unknown serial or name sends nothing.
            List<DeviceCfg> dcfgl;
            if (DevicesCfgByMSN.TryGetValue(sn, out dcfgl) == false)
                return;

            foreach (DeviceCfg dcfg in dcfgl)
            {
                if (dcfg.DatabaseInfo.Name.ToLower() == dbName.ToLower())
                {
                    MsgManager.SendToModuleType(ModuleType.DatabaseMgr, Msg.MSG_SetCfgClone, sn, dbName, dcfg);
                    return;
                }
            }
        }


        /// <summary>
        /// Returns the record the caller should use from now on, which may be a different record
        /// into which devInfo's data was copied. A zero serial returns devInfo untouched.
        /// </summary>
        protected DevInfo SerialChecking(UInt64 serialNr, DevInfo devInfo)
        {
            DevInfo difRet = devInfo;

            if (serialNr == 0)
                return difRet;

            // The record already has a serial. If its own configuration is active it is kept;
            // otherwise its data moves into an active-configuration record for serialNr, if one
            // exists.
            if (devInfo.SerialNumber != 0)
            {
                if (devInfo.DevCfg != null && devInfo.DevCfg.IsActive)
                    return difRet;
                List<DevInfo> dill;
                if (DevInfoList.TryGetValue(serialNr, out dill))
                {
                    DevInfo difa = dill.Find(delegate(DevInfo fdi)
                        {
                            return fdi.DevCfg != null && fdi.DevCfg.IsActive;
                        });
                    if (difa != null)
                    {
                        difa.Copy(devInfo);
                        difRet = difa;
                    }
                }
                return difRet;
            }
            
            // First identification of this record: it takes the serial, and becomes the only entry
            // if the serial has no list yet.
            devInfo.SerialNumber = serialNr;

            List<DevInfo> dil;

            if (!DevInfoList.TryGetValue(serialNr, out dil))
            {
                dil = new List<DevInfo>();
                dil.Add(devInfo);
                DevInfoList.Add(serialNr, dil);
                return difRet;
            }

            // Prefers the record with an active configuration, then one with no configuration, and
            // only otherwise appends devInfo. Example: serial 1234 holds [X with inactive config,
            // Y with none]; Y is chosen, receives devInfo's data and is returned.
            DevInfo di = dil.Find(delegate(DevInfo fdi)
            {
                return fdi.DevCfg != null && fdi.DevCfg.IsActive;
            });

            if (di == null)
            {
                di = dil.Find(delegate(DevInfo fdi)
                {
                    return fdi.DevCfg == null;
                });

                if (di == null)
                {
                    dil.Add(devInfo);
                    return difRet;
                }
            }
            
            di.Copy(devInfo);
            difRet = di;
            return difRet;
        }

        protected virtual void CopyDevCfgToDevInfo()
        {
            // First pass: for each configuration, reuse the record for the same database id, else
            // a record with no configuration, else create one.
            foreach(List<DeviceCfg> dcfgl in DevicesCfgByMSN.Values)
            {
                foreach (DeviceCfg dcfg in dcfgl)
                {
                    if (!DevInfoList.TryGetValue(dcfg.GetSNKey(), out List<DevInfo> dil))
                    {
                        dil = new List<DevInfo>();
                        DevInfo di = GetDevInfo();
                        di.SerialNumber = dcfg.GetSNKey();
                        di.DevCfg= dcfg;
                        dil.Add(di);
                        DevInfoList.Add(dcfg.GetSNKey(), dil);
                    }
                    else
                    {
                        DevInfo di = dil.Find(fdi => fdi.DevCfg != null && fdi.DevCfg.DatabaseInfo.ID == dcfg.DatabaseInfo.ID);
                        if (di == null)
                            di = dil.Find((fdi) => fdi.DevCfg == null);
                        if (di == null)
                        {
                            di = GetDevInfo();
                            di.SerialNumber = dcfg.GetSNKey();
                            di.DevCfg = dcfg;
                            dil.Add(di);
                        }
                        else
                            di.DevCfg = dcfg;
                    }
                }
            }

            // Second pass: drops records whose configuration's database id no longer appears under
            // their serial. Records with no configuration are always kept, and i-- compensates for
            // RemoveAt.
            foreach (List<DevInfo> dil in DevInfoList.Values)
            {
                for (int i = 0; i < dil.Count; i++)
                {
                    DevInfo di = dil[i];
                    if (di.DevCfg == null)
                        continue;
                    if (DevicesCfgByMSN.TryGetValue(di.SerialNumber, out List<DeviceCfg> dcfgl))
                    {
                        DeviceCfg dcfg = dcfgl.Find(fdc => fdc.DatabaseInfo.ID == di.DevCfg.DatabaseInfo.ID);
                        if (dcfg != null)
                            continue;
                    }
                        dil.RemoveAt(i);
                        i--;
                }
            }
        }
        
        protected void FindActiveConfig(UInt64 serialNr) {}
    }
}
