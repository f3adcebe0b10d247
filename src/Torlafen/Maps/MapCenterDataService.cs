namespace Torlafen.Maps
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using Torlafen.Kernel;
    using Torlafen.Maps.Resilience;
    using Torlafen.MapCenter;
    using Torlafen.MapInterface;
    using FentaTo.Threads;
    using FentaTo.Log;

    /// <summary>
    /// Класс для работы с сервером карт.
    /// </summary>
    public class MapCenterDataService : IMapDataService, IMapTileCache, IDisposable
    {
        private readonly global::MapCenter.MapCenterDataSourceEx DataSource;
        /// <summary>
        /// Конструктор класса MapCenterDataService.
        /// </summary>
        public MapCenterDataService()
        {
            DataSource = new global::MapCenter.MapCenterDataSourceEx();
        }

        /// <summary>
        /// Настраивает подключение к MapCenter.
        /// </summary>
        /// <param name="address">IP-адрес сервера карт.</param>
        /// <param name="port">Порт сервера карт.</param>
        /// <param name="license">Лицензионный ключ для доступа к серверу.</param>
        /// <param name="proxy">адрес прокси-сервера</param>
        /// <param name="bypassLocal">Пропускать прокси для локальных адресов</param>
        /// <param name="useDefCred">Использовать логин/пароль Windows для аутентификации на прокси.</param>
        public void ConfigureConnection(string address, short port, string license, string proxy, bool bypassLocal, bool useDefCred) {
            // The trailing 0 and false are fixed arguments of Init and cannot be chosen through
            // this overload.
            DataSource.Init(address, port, license, proxy, bypassLocal, useDefCred, 0, false);
        }

        /// <summary>
        /// Настраивает подключение к MapCenter.
        /// </summary>
        /// <param name="address">IP-адрес сервера карт.</param>
        /// <param name="port">Порт сервера карт.</param>
        /// <param name="license">Лицензионный ключ для доступа к серверу.</param>
        /// <param name="useDefaultProxy">используются установленные в ОС настройки прокси</param>
        public void ConfigureConnection(string address, short port, string license, bool useDefaultProxy)
        {
            // This overload passes no explicit proxy address; useDefaultProxy selects the
            // operating system proxy settings.
            DataSource.Init(address, port, license, 0, useDefaultProxy);
        }

        /// <summary>
        /// Перезапускает процесс подключения к MapCenter.
        /// </summary>
        public bool Connect()
        {
            return DataSource.ReConnect();
        }

        /// <summary>
        /// Устанавливает значения свойств, ответственных за запись лога работы с MapCenter.
        /// </summary>
        /// <param name="logTransaction">Есть вести запись лога.</param>
        /// <param name="logDirectoryPath">Путь к директории для записи, если запись не ведется, то может быть null.</param>
        public void TrySetLog(bool logTransaction, string logDirectoryPath)
        {
            // Logging stays off unless a non-empty directory exists or can be created; in every
            // failure case both LogTrans and LogDir are reset together.
            if (!logTransaction)
            {
                DataSource.LogTrans = false;
                DataSource.LogDir = null;
            }
            else
            {
                // The null or empty check runs first, so TryCreateLogDirectoryIfNotExist never
                // receives an empty path.
                bool isLogDirectoryCreated = !string.IsNullOrEmpty(logDirectoryPath) && TryCreateLogDirectoryIfNotExist(logDirectoryPath);
                if (isLogDirectoryCreated)
                {
                    // LogDir is assigned before LogTrans is turned on, so logging is never enabled
                    // while the directory is still null.
                    DataSource.LogDir = logDirectoryPath;
                    DataSource.LogTrans = true;
                }
                else
                {
                    DataSource.LogTrans = false;
                    DataSource.LogDir = null;
                    // A bad directory only disables logging with a warning; the caller is not told
                    // beyond this log entry.
                    Logs.Log(Logs.LogLevel.Warning, "Log for map transaction disabled. Invalid log directory: " + logDirectoryPath);
                }
            }
        }

        /// <summary>
        /// Validates everything before touching the server list: an empty query format, a null
        /// sequence, any empty server name or an empty sequence throws. The flag is set last, only
        /// after servers and format are in place.
        /// </summary>
        public void SetAlternativeMap(bool useAlternative, string queryFormat, IEnumerable<string> servers)
        {
            // Alternative maps are switched off first, so if any check below throws, the data
            // source is left with alternative maps disabled rather than half configured.
            DataSource.UseAlternativeMap = false;

            if (string.IsNullOrEmpty(queryFormat))
                throw new ArgumentException("Value cannot be null or empty.", "queryFormat");

            if (servers == null)
                throw new ArgumentNullException("servers");

            // Servers are copied into a list before any is registered, so a bad entry late in the
            // sequence throws before AddAlternativeMapServer is called for the earlier ones.
            List<string> alternativeMaps = new List<string>();
            foreach (string server in servers)
            {
                if (string.IsNullOrEmpty(server))
                    throw new ArgumentException("One of specified servers is empty.");

                alternativeMaps.Add(server);
            }

            if (alternativeMaps.Count == 0)
            {
                Logs.Log(Logs.LogLevel.Warning, "Alternative map servers are empty.");
                throw new ArgumentException("Servers cannot empty.");
            }

            // Servers are added to the data source; this method never clears previously added
            // servers, so repeated calls pass each server to AddAlternativeMapServer again.
            foreach (string alternativeMap in alternativeMaps)
            {
                DataSource.AddAlternativeMapServer(alternativeMap);
            } 
            
            DataSource.AlternativeMapQueryFormat = queryFormat;

            DataSource.UseAlternativeMap = useAlternative;
        }

        /// <summary>
        /// All arguments go to the data source unchecked; validation of the path and size is left
        /// to it.
        /// </summary>
        public void UseCache(bool useCache, string catchDirectoryPath, long dataSize, bool withEncoding, DateTime alternativeMapVersion)
        {
            DataSource.UseCache(useCache, catchDirectoryPath, dataSize, withEncoding, alternativeMapVersion);
        }

        /// <summary>
        /// Выполняет запрос к MapCenter на предоставление фрагмента карты.
        /// </summary>
        /// <param name="param">Параметры запроса.</param>
        /// <returns>Форматированное изображение карты.</returns>
        public MapImage GetMapImage(MapImageParams param)
        {
            return DataSource.GetMapImage(param);
        }

        public MapTileExt GetMapOneTileImage(OneTileRequest request)
        {
            return DataSource.GetMapOneTileImage(request);
        }

        /// <summary>
        /// Выдает список тайлов, которые необходимы для построения карты в запрошенных параметрах. Используется для загрузки всех тайлов за раз без контроля загрузки каждого из них.
        /// </summary>
        /// <param name="param">Параметры запроса.</param>
        /// <returns>Необходимые тайлы на сервере MapCenter.</returns>
        public List<OneTileRequest> GetTilesList(MapImageParams param)
        {
            return DataSource.GetTilesList(param);
        }

        public List<PointDescription> Degeocode(List<PositionPoint> points, List<string> layers = null) {
            // When no layers are given, the data source's DefaultDegeocodeLayers are used; an
            // explicit empty list is passed through unchanged because only null is replaced.
            return DataSource.Degeocode(points, layers ?? DataSource.DefaultDegeocodeLayers, true);
        }

        public List<GeocodePositionPoint> Geocode(List<PointToLocalize> points, bool asciiSearch) {
            return DataSource.Geocode(points, asciiSearch);
        }

        public RouteOptimized OptimizeRoute(List<PositionPoint> points, OptimizeOptions optimizeOptions, RouteCalculateTypes calculateTypes, ReturnDataTypes returnData, VehicleTypes vehicleType) {
            return DataSource.OptimizeRoute(points, optimizeOptions, calculateTypes, returnData, vehicleType);
        }

        public RouteInformation CalculateRoute(List<PositionPoint> points, RouteCalculateTypes calculateTypes, ReturnDataTypes returnData, VehicleTypes vehicleType) {
            return DataSource.CalculateRoute(points, calculateTypes, returnData, vehicleType);
        }

        #region Properties
        /// <summary>
        /// Свойство, указывающее работать ли в отключенном режиме.
        /// </summary>
        public bool OffLineMode
        {
            get { return DataSource.OffLineMode; }
            set { DataSource.OffLineMode = value; }
        }

        /// <summary>
        /// The setter is private; outside callers change the flag through SetUseAlternativeMap or
        /// SetAlternativeMap.
        /// </summary>
        public bool UseAlternativeMap
        {
            get { return DataSource.UseAlternativeMap; }
            private set { DataSource.UseAlternativeMap = value; }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Попытаться создать директорию для хранения логов.
        /// </summary>
        /// <param name="path">Путь к директории.</param>
        /// <returns>Создана ли директория.</returns>
        private static bool TryCreateLogDirectoryIfNotExist(string path)
        {
            // An existing directory counts as success without any attempt to create it.
            if (Directory.Exists(path))
                return true;

            try
            {
                Directory.CreateDirectory(path);
            }
            catch (Exception exception)
            {
                Logs.Log(Logs.LogLevel.Error, exception, "Cannot creat log directory for map transaction.");
                return false;
            }
            return true;
        }

        #endregion

        #region Add from IMapTileCache

        /// <summary>
        /// Очищает кэш тайлов (файловый и в памяти).
        /// </summary>
        public void ClearCache() {
            DataSource.ClearCache();
        }

        /// <summary>
        /// Changes only the flag; the servers and query format must already have been supplied by
        /// SetAlternativeMap.
        /// </summary>
        public void SetUseAlternativeMap(bool useAlternativeMap) {
            UseAlternativeMap = useAlternativeMap;
        }

        /// <summary>
        /// Метод предоставляет доступ к тайлам, кэшированным в памяти.
        /// </summary>
        /// <param name="point">Координата тайла.</param>
        /// <param name="zoom">Уровень приближения.</param>
        /// <param name="tile">Тайл (передаётся по ссылке).</param>
        /// <returns>True, если есть тайл в кэше, иначе false.</returns>
        public bool TryGetTile(Point point, byte zoom, out Bitmap tile)
        {
            return DataSource.TryGetFromCache(point, zoom, out tile);
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposes the shared data source; the instance must not be used afterwards.
        /// </summary>
        public void Dispose()
        {
            DataSource.Dispose();
        }

        #endregion
    }
}
