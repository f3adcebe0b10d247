/*
 * Holds the settings of a refuel alarm: a minimum value, a cap on alarms per vehicle per day, an
 * area filter with an area id or area tag id, and a driver filter with a worker id. The
 * constructor sets the defaults, ParamsToXml and ParamsFromXml carry all seven values as Key/Value
 * Param nodes, and Copy transfers them between instances. ParamsToString combines the minimum
 * value with two descriptions built from the filters, which look up names in the worker, area and
 * area tag caches.
 */
using System;
using System.Xml;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;


namespace Torlafen.Alarms
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public class StdRefuel : StandardAlarm
    {
        /// <summary>
        /// Defaults to 5 and is the first argument of the display format.
        /// </summary>
        public int MinValue { get; set; }

        /// <summary>
        /// Defaults to 5; serialized under the short key max_alarms_pv_pd.
        /// </summary>
        public int MaximumAlarmsPerVehiclePerDay { get; set; }

        /// <summary>
        /// Consulted for the area name only when IdArea is not positive.
        /// </summary>
        public int IdAreaTag { get; set; }

        public int IdArea { get; set; }

       
        public EAreaFilter AreaFilter { get; set; }

        public int IdWorker { get; set; }

        public EDriverFilter DriverFilter { get; set; }

        public StdRefuel()
            : base(EStandardAlarms.aRefuel)
        {
            // A fresh instance has both filters off and no area, tag or worker selected, so
            // ParamsFromXml on XML that lacks a key keeps these values.
            MinValue = 5;
            MaximumAlarmsPerVehiclePerDay = 5;
            IdAreaTag = 0;
            IdArea = 0;
            AreaFilter = EAreaFilter.AreaFilterOff;
            IdWorker = 0;
            DriverFilter = EDriverFilter.DriverFilterOff;
        }

        public override string ParamsToString()
        {
            // The format arguments are the minimum value, the driver filter text and the area
            // filter text, in that order.
            return
                string.Format(LC.Localizer["AlarmMod.RefuelParamsFormat"], MinValue, GetWorkerFilterDesc(),
                              GetAreaFilterDesc());
        }

        private String GetAreaFilterDesc()
        {
            // Enter and Leave put the matching area label before the resolved area or tag name;
            // any other filter value yields an empty string.
            switch (AreaFilter)
            {
                case EAreaFilter.AreaFilterOff:
                    return LC.Localizer["AlarmMod.FilterOff"];
                case EAreaFilter.Enter:
                    return string.Format("{0} - {1}", LC.Localizer["AlarmMod.InAreas"], GetAreasName());
                case EAreaFilter.Leave:
                    return string.Format("{0} - {1}", LC.Localizer["AlarmMod.OutOffAreas"], GetAreasName());
                default:
                    return string.Empty;
            }
        }

        private string GetAreasName()
        {
            // A positive IdArea takes precedence: with IdArea 3 and IdAreaTag 7 the name comes
            // from the area cache and the tag is ignored. A positive tag is looked up only when
            // IdArea is 0 or negative. A missing cache, an unknown id, or two ids that are not
            // positive all give an empty string.
            if (IdArea > 0)
            {
                AreaCache ac = AGS.CacheMgr.GetCache(CardFiles.Area, FentaTo.CacheRefreshType.EnsureComplete) as AreaCache;
                if (ac == null) return string.Empty;
                AreaObj obj = ac.TryGetItem(IdArea);
                if(obj == null)
                    return string.Empty;
                return obj.Name;
            }
            if (IdAreaTag > 0)
            {
                AreaTagsCache at = AGS.CacheMgr.GetCache(CardFiles.AreaTags, FentaTo.CacheRefreshType.EnsureComplete) as AreaTagsCache;
                if (at == null) return string.Empty;
                AreaTagsObj obj = at.TryGetItem(IdAreaTag);
                if (obj == null)
                    return string.Empty;
                return obj.Name;
            }
            return string.Empty;
        }

        private String GetWorkerFilterDesc()
        {
            switch (DriverFilter)
            {
                case EDriverFilter.DriverFilterOff:
                    return LC.Localizer["AlarmMod.FilterOff"];
                case EDriverFilter.NoDriver:
                    return LC.Localizer["AlarmMod.NoDriverLogged"];
                // Only the ExclusiveDriver filter shows a worker name, resolved from IdWorker; a
                // worker id set under the other filters is not shown.
                case EDriverFilter.ExclusiveDriver:
                    return GetDriverName(IdWorker);
                default:
                    return string.Empty;
            }
        }

        private string GetDriverName(int idWorker)
        {
            // Id 0 returns empty text before any cache access. A missing or differently typed
            // cache, or an id not in the cache, also gives empty text.
            if (idWorker == 0) return "";
            WorkersCache wc = AGS.CacheMgr.GetCache(CardFiles.Worker, FentaTo.CacheRefreshType.EnsureComplete) as WorkersCache;
            if (wc == null) return "";
            WorkerCacheObj o = wc.TryGetItem(idWorker);
            if (o == null) return "";
            return o.ToString();
        }

        public override string ParamsToXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode rootNode = doc.CreateNode(XmlNodeType.Element, "Params", null);
            StoreBaseOptions(rootNode);
            CreateNode(rootNode, "min_value", MinValue.ToString(), EAlarmParamType.Int);
            CreateNode(rootNode, "max_alarms_pv_pd", MaximumAlarmsPerVehiclePerDay.ToString(), EAlarmParamType.Int);
            CreateNode(rootNode, "id_area", IdArea.ToString(), EAlarmParamType.Int);
            CreateNode(rootNode, "id_area_tag", IdAreaTag.ToString(), EAlarmParamType.Int);
            // Enums are written as their integer values, which ParamsFromXml casts straight back.
            // A number outside the named values becomes an unnamed enum value that
            // GetAreaFilterDesc and GetWorkerFilterDesc show as empty text.
            CreateNode(rootNode, "area_filter", ((int)AreaFilter).ToString("D"), EAlarmParamType.Int);
            CreateNode(rootNode, "id_worker", IdWorker.ToString(), EAlarmParamType.Int);
            CreateNode(rootNode, "driver_filter", ((int)DriverFilter).ToString("D"), EAlarmParamType.Int);
            doc.AppendChild(rootNode);
            return doc.OuterXml;
        }

        public override bool ParamsFromXml(string xml)
        {
            if (xml == "") return false;
            XmlNode rootNode = GetDataRoot(xml);
            if (rootNode == null) return false;

            LoadBaseOptions(rootNode);

            foreach (XmlNode node in rootNode.ChildNodes)
            {
                if (node.Name != "Param") continue;
                if (node.Attributes["Key"] == null) continue;
                if (node.Attributes["Key"].Value == "min_value")
                    MinValue = Convert.ToInt32(node.Attributes["Value"].Value);
                else
                    if (node.Attributes["Key"].Value == "max_alarms_pv_pd")
                        MaximumAlarmsPerVehiclePerDay = Convert.ToInt32(node.Attributes["Value"].Value);
                    else
                        if (node.Attributes["Key"].Value == "id_area")
                            IdArea = Convert.ToInt32(node.Attributes["Value"].Value);
                        else
                            if (node.Attributes["Key"].Value == "id_area_tag")
                                IdAreaTag = Convert.ToInt32(node.Attributes["Value"].Value);
                            else
                                if (node.Attributes["Key"].Value == "area_filter")
                                    AreaFilter = (EAreaFilter)Convert.ToInt32(node.Attributes["Value"].Value);
                                else
                                    if (node.Attributes["Key"].Value == "id_worker")
                                        IdWorker = Convert.ToInt32(node.Attributes["Value"].Value);
                                    else
                                        if (node.Attributes["Key"].Value == "driver_filter")
                                            DriverFilter = (EDriverFilter)Convert.ToInt32(node.Attributes["Value"].Value);

            }

            return true;
        }

        public override void Copy(Alarms src)
        {
            base.Copy(src);
            // src must be a StdRefuel; otherwise sal is null and the next line throws.
            StdRefuel sal = src as StdRefuel;
            MinValue = sal.MinValue;
            MaximumAlarmsPerVehiclePerDay = sal.MaximumAlarmsPerVehiclePerDay;
            IdArea = sal.IdArea;
            IdAreaTag = sal.IdAreaTag;
            AreaFilter = sal.AreaFilter;
            IdWorker = sal.IdWorker;
            DriverFilter = sal.DriverFilter;

        }
    }
}
