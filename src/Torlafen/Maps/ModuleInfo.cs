/*
 * Registers a maps module with the plugin host: two window descriptors, a config canvas built on
 * first use, and a factory that keeps at most one live window per unique name. It also builds the
 * map data pipeline. InitModule creates a MapCenterDataService, applies the offline and
 * alternative-map settings, and wraps the service in resilience, default-value and cache layers,
 * which GetMapDataSource then returns. ConfigureMapService later applies cache and connection
 * settings to the unwrapped service. Connect and ClearMapCache use that service without a null
 * check, so InitModule must run first. A static holder exposes one shared instance.
 */
using System;
using System.Collections.Generic;
using Torlafen.Plugins;
using Torlafen.Kernel;
using Torlafen.Utils;
using System.Windows.Forms;
using Torlafen.ResData.Properties;
using Torlafen.Maps.Resilience;
using System.Drawing;

namespace Torlafen.Maps
{
    public class ModuleInfo : IModulePlugin, IGrantable, IMapModule
    {
        /// <summary>
        /// Window descriptors offered to the host; both use module id 5000, the same value IdObject
        /// returns.
        /// </summary>
        private List<FormInfo> mFormList;
        /// <summary>
        /// Windows built by FormFactory, keyed by FormInfo.UniqName. An entry is dropped when its
        /// window closes, or when FormFactory finds it disposing or disposed.
        /// </summary>
        private Dictionary<String, ContainerControl> mActiveForms;
        List<IConfigCanvas> mConfigCanvas = null;

        public ModuleInfo()
            : base()
        {
            mFormList = new List<FormInfo>();

            // FormFactory builds windows only for the names "FormMainMap" and "FormReportsMap", so
            // a descriptor added here also needs a matching branch there.
            mFormList.Add(new FormInfo(5000, 5001, "FormMainMap", EFormType.Full, EGrantObjType.MenuItem, LangTools.LC.Localizer["Maps.FormMainMapTitle"], LangTools.LC.Localizer["Maps.FormMainMapDesc"], LangTools.LC.Localizer["Maps.FormMainMapMenu"], EDialogType.PermanentControl,
                Resources.Globe16, WebApiLibrary.Permissions.ClientPermission.InterfaceMapsRead, null));
            mFormList.Add(new FormInfo(5000, 5002, "FormReportsMap", EFormType.Full, EGrantObjType.MenuItem, LangTools.LC.Localizer["Maps.FormReportsMapTitle"], LangTools.LC.Localizer["Maps.FormReportsMapDesc"], LangTools.LC.Localizer["Maps.FormReportsMapMenu"], EDialogType.PermanentControl,
                Resources.Globe16, WebApiLibrary.Permissions.ClientPermission.InterfaceMapsRead, null));

            mActiveForms = new Dictionary<string, ContainerControl>();
        }

        #region IModulePlugin Members

        public string UniqName
        {
            get { return "Maps"; }
        }

        public EGrantObjType ObjectType
        {
            get { return EGrantObjType.Module; }
        }

        public string ModuleVersion
        {
            get { return "1.0.0"; }
        }

        public string ModuleGroup
        {
            get { return "Maps"; }
        }

        public ushort IdObject
        {
            get { return 5000; }
        }

        public string Description {
            get { return LangTools.LC.Localizer["Maps.ModuleDesc"]; }
        }

        public Icon ModuleIcon
        {
            get { return null; }
        }

        public List<FormInfo> Forms
        {
            get { return mFormList; }
        }

        public List<IConfigCanvas> ConfigCanvas
        {
            get
            {
                // The list is built once; later calls return the same instance, so a change made
                // by one caller is seen by every later caller.
                if (mConfigCanvas == null)
                {
                    mConfigCanvas = new List<IConfigCanvas>();
                    IConfigCanvas ccFormsRun = new MapsCfgCanv();
                    mConfigCanvas.Add(ccFormsRun);
                }
                return mConfigCanvas;
            }
        }

        public bool FormIsCreated(FormInfo formInfo)
        {
            ContainerControl ic;
            // A stored window counts only while it is neither disposing nor disposed. A stale
            // entry makes this return false but is left in the dictionary.
            if (mActiveForms.TryGetValue(formInfo.UniqName, out ic))
                if (!ic.Disposing && !ic.IsDisposed)
                    return true;
            return false;
        }

        public ContainerControl FormFactory(Torlafen.Plugins.FormInfo formInfo, out bool isNew)
        {
            isNew = false;
            ContainerControl ic;
            // An existing window is reused unless it is disposing or disposed. In that case its
            // key is removed and a new one is created.
            if (mActiveForms.TryGetValue(formInfo.UniqName, out ic))
                if (!ic.Disposing && !ic.IsDisposed)
                    return ic;
            // Remove does nothing when the key is absent. When a stale window is stored, this
            // drops it so the Add below does not throw on a duplicate key.
            mActiveForms.Remove(formInfo.UniqName);

            if (formInfo.UniqName == "FormMainMap")
            {
                FormMainMap fmMainMap = new FormMainMap();
                fmMainMap.Info = formInfo;
                formInfo.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, fmMainMap);
                // The FormClosed handler clears IsOpen and removes the dictionary entry, so the
                // next request builds a fresh window.
                fmMainMap.FormClosed += new FormClosedEventHandler(FormClosed);
                isNew = true;
                return fmMainMap;
            }
            else if (formInfo.UniqName == "FormReportsMap")
            {
                FormReportsMap fmReportsMap = new FormReportsMap();
                fmReportsMap.Info = formInfo;
                formInfo.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, fmReportsMap);
                fmReportsMap.FormClosed += new FormClosedEventHandler(FormClosed);
                isNew = true;
                return fmReportsMap;
            }

            // An unknown name gives null, with isNew still false and nothing stored.
            return null;
        }

        public bool RemoveForm(Torlafen.Plugins.FormInfo formInfo)
        {
            // Returns false when no window is stored under that name.
            return mActiveForms.Remove(formInfo.UniqName);
        }
        #endregion

        #region Service
        private void FormClosed(object sender, FormClosedEventArgs e)
        {
            // Senders that are not IFormPlugin are ignored, and their dictionary entry stays in
            // place.
            IFormPlugin ifp = sender as IFormPlugin;
            if (ifp != null)
            {
                ifp.Info.IsOpen = false;
                RemoveForm(ifp.Info);
            }
        }
        #endregion

        #region IMapModule
        /// <summary>
        /// The unwrapped service, used for configuration, connecting, clearing the cache and
        /// disposal. MapService holds the wrapped chain that is handed to consumers.
        /// </summary>
        private MapCenterDataService MapCenterDataService;
        Kernel.IMapDataServiceWithDefault MapService;
        /// <summary>
        /// Retry count passed to the resilience layer.
        /// </summary>
        const int RetryCount = 1;
        /// <summary>
        /// Fallback pause in seconds, used when the configured value is missing, zero or negative.
        /// </summary>
        const int BreakTimeDefaultSec = 10;

        public bool InitModule()
        {
            // The same object is later passed twice to BuildMapDataService, as the inner data
            // service and as the tile cache, so it must implement both interfaces.
            MapCenterDataService mapDataService = new MapCenterDataService();
            
            //Направляем логгинг на логгер MapDataService
            mapDataService.TrySetLog(AGS.Config.GetValue("/Main/Maps/LogTrans", false), Application.StartupPath + "\\Log");

            // Если мы оффлайн, то не коннектимся с сервером
            mapDataService.OffLineMode = AGS.Config.GetValue("/Main/OfflineMaps", false);

            // The alternative-map settings are applied here and applied again by
            // ConfigureMapService.
            ConfigureAlternativeMap(mapDataService);
            var breakTime = GetBreakTime();
            var mapService = BuildMapDataService(mapDataService, breakTime, mapDataService, RetryCount);
            MapCenterDataService = mapDataService;
            MapService = mapService;
            return true;
        }

        private static TimeSpan GetBreakTime()
        {
            int breakTimeSec = AGS.Config.GetValue("/Main/Maps/BreakTimeWhenFail", BreakTimeDefaultSec);
            // A configured 0 or -5 becomes 10 seconds, while 30 stays 30.
            if (breakTimeSec <= 0)
                breakTimeSec = BreakTimeDefaultSec;
            var breakTime = TimeSpan.FromSeconds(breakTimeSec);
            return breakTime;
        }

        private static IMapDataServiceWithDefault BuildMapDataService(IMapDataService mapService, TimeSpan breakTime,
            IMapTileCache tileCache, int retryCount)
        {
            // The layers nest with the cache decorator outermost, then the default-value layer,
            // then the resilience layer, then the unwrapped service, so a call passes through them
            // in that order.
            MapDataServiceResilience testResilience = new MapDataServiceResilience(mapService, breakTime, retryCount);
            MapDataServiceWithDefault mapDataServiceWithDefault = new MapDataServiceWithDefault(testResilience);
            MapDataServiceCacheDecorator cacheDecorator = new MapDataServiceCacheDecorator(mapDataServiceWithDefault, tileCache);
            return cacheDecorator;
        }

        /// <summary>
        /// Rereads the alternative-map, cache and proxy settings from config and passes the license
        /// into the connection setup. It always reports true.
        /// </summary>
        public bool ConfigureMapService(string license)
        {
            ConfigureAlternativeMap(MapCenterDataService);
            ConfigureMapCache(MapCenterDataService);
            ConfigureMapConnection(MapCenterDataService, license);

            return true;
        }

        private static void ConfigureMapConnection(MapCenterDataService mapCenterService, string license)
        {
            //Пишем в лог что задано в конфиге для настройки карт
            LogMapConfiguration();

            string c_domain = AGS.Config.Maps.MapCenterAddress;
            short c_port = (short)AGS.Config.Maps.MapCenterPort;

            // Three cases. Without a proxy, an empty proxy address and two false flags are passed.
            // With the default proxy, a shorter overload is called. Otherwise an explicit address
            // is passed with the bypass-on-local and default-credentials flags, both defaulting to
            // true.
            if (!AGS.Config.GetValue("/Main/Maps/UseProxy", false))
            {
                mapCenterService.ConfigureConnection(c_domain, c_port, license, "", false, false);
            }
            else if (AGS.Config.GetValue("/Main/Maps/UseDefaultProxy", false))
            {
                mapCenterService.ConfigureConnection(c_domain, c_port, license, true);
            }
            else
            {
                mapCenterService.ConfigureConnection(c_domain, c_port, license, AGS.Config.GetValue("/Main/Maps/ProxyAddress", ""),
                                                                              AGS.Config.GetValue("/Main/Maps/ProxyBypassOnLocal", true),
                                                                              AGS.Config.GetValue("/Main/Maps/ProxyDefCredentials", true));
            }
        }

        /// <summary>
        /// Writes the connection settings as one Warning-level log line, using the same defaults
        /// that ConfigureMapConnection applies.
        /// </summary>
        private static void LogMapConfiguration()
        {
            //Пишем в лог что задано в конфиге для настройки карт
            string mapOptions = string.Format("Map config -> Adr:{0}, port:{1}, UseProxy:{2}, ",
                AGS.Config.Maps.MapCenterAddress, AGS.Config.Maps.MapCenterPort, AGS.Config.GetValue("/Main/Maps/UseProxy", false));
            mapOptions += string.Format("UseDefaultProxy:{0}, ProxyAdr:{1}, ",
                AGS.Config.GetValue("/Main/Maps/UseDefaultProxy", false),
                AGS.Config.GetValue("/Main/Maps/ProxyAddress", ""));
            mapOptions += string.Format("ProxyBypassOnLocal:{0},  ProxyDefCredentials:{1} ",
                AGS.Config.GetValue("/Main/Maps/ProxyBypassOnLocal", true),
                AGS.Config.GetValue("/Main/Maps/ProxyDefCredentials", true));
            FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Warning, mapOptions);
        }

        private static void ConfigureAlternativeMap(MapCenterDataService mapCenterService)
        {
            mapCenterService.SetAlternativeMap(
                AGS.Config.GetValue("/Main/Maps/UseAlternativeMap", false),
                AGS.Config.Maps.AlternativeMapQueryFormat,
                AGS.Config.Maps.AlternativeMapServers);
        }

        private static void ConfigureMapCache(MapCenterDataService mapCenterService)
        {
            //Максимальный размер директории с тайлами в байтах
            long cacheSize;
            try
            {
                // The config value is in megabytes, so 500 gives 500 * 1024 * 1024 = 524,288,000
                // bytes.
                cacheSize = AGS.Config.GetLong("/Main/Maps/MaxCacheSize") * 1024 * 1024;
            }
            catch
            {
                // В случае если value не найден в конфиге 
                cacheSize = 1024 * 1024 * 1024;   // 1Gb
            }
            string cachePath = AGS.Config.GetValue("/Main/Maps/CachePath", AGS.ApplicationDataPath + "\\Cache");
            // The last argument is the configured AlternativeMapVersion. If that is null, it is
            // the current time minus AlternativeMapTileInCacheDaysLife days, defaulting to 30
            // days.
            mapCenterService.UseCache(true, cachePath, cacheSize, false,
                                      AGS.Config.Maps.AlternativeMapVersion ?? DateTime.Now.AddDays(-1 *  // или если не задано по дефолту возьмем дату (Сегодня - AlternativeMapTileInCacheDaysLife)
                                      (AGS.Config.Maps.AlternativeMapTileInCacheDaysLife ?? 30)));
        }

        public bool Connect()
        {
            // Throws if InitModule has not run, because the field is still null.
            return MapCenterDataService.Connect();
        }

        public void Disconnect()
        {
            // Здесь реализуем disconnect c синглтоном
            MapCenter.MapCenterDataSource.FreeInstance();
            // The shared MapCenterDataSource instance is freed even when InitModule never ran;
            // only the disposal is skipped in that case.
            if (MapCenterDataService != null)
                MapCenterDataService.Dispose();
        }

        public void ClearMapCache()
        {
            // Needs InitModule to have run first, like Connect.
            MapCenterDataService.ClearCache();
        }

        public Kernel.IMapDataServiceWithDefault GetMapDataSource()
        {
            // Null until InitModule has run.
            return MapService;
        }

        public void SetUseAlternativeMap(bool useAlternativeMap)
        {
            // Ignored before InitModule, because the service does not exist yet.
            if (MapCenterDataService != null)
            {
                MapCenterDataService.SetUseAlternativeMap(useAlternativeMap);
            }
        }
        #endregion
    }

    public static class MInf
    {
        /// <summary>
        /// The single shared module instance, created when MInf is first initialized.
        /// </summary>
        public static readonly ModuleInfo ModInfo = new ModuleInfo();
    }
}
