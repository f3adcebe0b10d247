/*
 * Models an alarm described by a list of conditions, each an AlarmItem subclass for an analog
 * range, a binary value, a zone or tag location, or a worker identification. ParamsToXml writes
 * the base options and own_name through StoreBaseOptions and CreateNode, then asks each item to
 * append its own Item element under alarm_items. ParamsFromXml reverses this: it picks the
 * subclass from each element's type attribute and lets that item read its attributes through
 * GetParams. Copy makes a deep copy by creating a fresh subclass instance for each source item and
 * calling that item's Copy. ParamsToString texts come from localized format strings, and location
 * and worker items look up display names in caches.
 */
using Torlafen.DataTypes;
using Torlafen.LangTools;
using Torlafen.Kernel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using WFA = System.Windows.Forms;

namespace Torlafen.Alarms
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    /// <summary>
    /// Класс для составной тревоги. Содержит более одного условия, необходимого для выполнения.
    /// id = 0x4
    /// </summary>
    public class ComplexAlarm : Alarms
    {
        /// <summary>
        /// Виды условий
        /// </summary>
        public enum EItemType
        {
            /// <summary>
            /// ToString of each member is written as the Item element's type attribute.
            /// ParamsFromXml matches the exact strings Analog, Binary, Location and RFID, so
            /// renaming a member makes stored items of that kind be skipped silently on load.
            /// </summary>
            Analog = 0,
            Binary = 1,
            Location = 2,
            RFID = 3,
        }

        #region AlarmItem

        /// <summary>
        /// Базовый класс для условия(составной части) составной тревоги.
        /// </summary>
        public class AlarmItem
        {
            /// <summary>
            /// These are the condition data common to all kinds. Subclasses add their own fields
            /// and override Copy, ParamsToString, CreateNode and GetParams, whose base versions
            /// here return an empty string, return null or do nothing.
            /// </summary>
            private int mItemId;
            private string mName;
            private EItemType mItemType;
            private int mIdParameter;
            private int mIdParamType;
            private int mIdParamSubtype;

            /// <summary>
            /// ItemId stays 0 and Name stays null here; each subclass's parameterless constructor
            /// then assigns a localized default name.
            /// </summary>
            public AlarmItem(EItemType type)
            {
                mItemType = type;
            }
            /// <summary>
            /// Name stays null until GetParams or Copy fills it, so ToString returns null for such
            /// an item until then.
            /// </summary>
            public AlarmItem(int id, EItemType type)
            {
                mItemId = id;
                mItemType = type;
            }
            /// <summary>
            /// Идентификатор условия
            /// </summary>
            public int ItemId
            {
                get { return mItemId; }
                set { mItemId = value; }
            }
            /// <summary>
            /// Вид условия(тип)
            /// </summary>
            public EItemType ItemType
            {
                get { return mItemType; }
                set { mItemType = value; }
            }
            /// <summary>
            /// Наименование условия
            /// </summary>
            public string Name
            {
                get { return mName; }
                set { mName = value; }
            }
            /// <summary>
            /// Идентификатор канала передачи данных
            /// </summary>
            public int IdParameter
            {
                get { return mIdParameter; }
                set { mIdParameter = value; }
            }
            /// <summary>
            /// Идентификатор типа параметра
            /// </summary>
            public int IdParamType
            {
                get { return mIdParamType; }
                set { mIdParamType = value; }
            }
            /// <summary>
            /// Идентификатор подтипа параметра
            /// </summary>
            public int IdParamSubtype
            {
                get { return mIdParamSubtype; }
                set { mIdParamSubtype = value; }
            }
            /// <summary>
            /// Every base field is copied, ItemType and ItemId included, so a copy carries the same
            /// id as its source. Subclass overrides call this first and then cast src to their own
            /// type, which throws InvalidCastException if src is a different subclass.
            /// </summary>
            public virtual void Copy(AlarmItem src)
            {
                this.mName = src.Name;
                this.mIdParameter = src.IdParameter;
                this.mIdParamType = src.IdParamType;
                this.mIdParamSubtype = src.IdParamSubtype;
                this.mItemId = src.ItemId;
                this.mItemType = src.ItemType;
            }

            /// <summary>
            /// Перегрузка ToString() для визуального отображения("Name")
            /// </summary>
            /// <returns>"Name"</returns>
            public override string ToString()
            {
                return mName;
            }
            /// <summary>
            /// Описание условия тревоги в строку
            /// </summary>
            /// <returns>Строковое представление условия</returns>
            public virtual string ParamsToString()
            {
                // A base item has no condition text; each subclass supplies its own description.
                return "";
            }
            /// <summary>
            /// Представление параметра в виде xml узла
            /// </summary>
            /// <param name="items">Родительский узел</param>
            /// <returns>Возвращает параметр в виде xml-узла</returns>
            public virtual XmlNode CreateNode(XmlNode items)
            {
                // Returns null and appends nothing, so a base AlarmItem adds no element when
                // ComplexAlarm.ParamsToXml serializes the items.
                return null;
            }
            /// <summary>
            /// Выгрузика параметров из xml
            /// </summary>
            /// <param name="items">Родительский узел</param>
            public virtual void GetParams(XmlNode items)
            {
            }
        }

        /// <summary>
        /// Условия определенные аналоговыми параметрами
        /// </summary>
        public class AlarmItemAnalog : AlarmItem
        {
            /// <summary>
            /// With mMinValue at 0, a new analog condition starts with the range 0 to 100.
            /// </summary>
            private double mMaxValue = 100;
            private double mMinValue;
            private EAnalogValueControl mControlValue;

            /// <summary>
            /// Конструктор для создания экземпляра существующей тревоги. 
            /// </summary>
            /// <param name="id"></param>
            public AlarmItemAnalog(int id)
                : base(id, EItemType.Analog)
            {
            }
            /// <summary>
            /// Конструктор для создания нового параметра и последующего добавления в тревоги.
            /// </summary>
            public AlarmItemAnalog()
                : base(EItemType.Analog)
            {
                // The localizer is read at construction, so the name is in the UI language active
                // at that moment; GetParams and Copy overwrite it.
                Name = LC.Localizer["AlarmMod.AnalogItemName"];
            }

            /// <summary>
            /// Максимальное значение параметра для выполнения условия тревоги.
            /// </summary>
            public double MaxValue
            {
                get { return mMaxValue; }
                set { mMaxValue = value; }
            }
            /// <summary>
            /// Минимальное значение параметра для выполнения условия тревоги.
            /// </summary>
            public double MinValue
            {
                get { return mMinValue; }
                set { mMinValue = value; }
            }
            /// <summary>
            /// Указывает, в какое значение посылать тревогу: Max/Min/Both
            /// </summary>
            public EAnalogValueControl ControlValue
            {
                get { return mControlValue; }
                set { mControlValue = value; }
            }
            public override void Copy(AlarmItem src)
            {
                base.Copy(src);
                // The cast throws if src is not an analog item; ComplexAlarm.Copy avoids this by
                // choosing the subclass from src.ItemType.
                AlarmItemAnalog tmp = (AlarmItemAnalog)src;
                mControlValue = tmp.ControlValue;
                mMaxValue = tmp.MaxValue;
                mMinValue = tmp.MinValue;
            }

            public override string ParamsToString()
            {
                string strValue = "";
                // Only the bound or bounds that ControlValue selects appear, each with two
                // decimals in the current culture; for example, Max with MaxValue 12.5 puts 12.50
                // into the Max format. Any other ControlValue leaves strValue empty, and the item
                // text then has no bound part.
                switch (mControlValue)
                {
                    case EAnalogValueControl.Max:
                        strValue = string.Format(LC.Localizer["AlarmMod.FormatMax"], mMaxValue.ToString("F2"));
                        break;
                    case EAnalogValueControl.Min:
                        strValue = string.Format(LC.Localizer["AlarmMod.FormatMin"], mMinValue.ToString("F2"));
                        break;
                    case EAnalogValueControl.Both:
                        strValue = string.Format(LC.Localizer["AlarmMod.FormatBoth"], mMinValue.ToString("F2"), mMaxValue.ToString("F2"));
                        break;
                }
                return string.Format(LC.Localizer["AlarmMod.FormatItemAnalog"], GetParameterName(IdParameter, IdParamType), strValue);
            }
            public override XmlNode CreateNode(XmlNode items)
            {
                XmlNode Item = items.OwnerDocument.CreateNode(XmlNodeType.Element, "Item", null);
                XmlAttribute id = Item.OwnerDocument.CreateAttribute("Id");
                id.Value = ItemId.ToString();
                Item.Attributes.Append(id);

                // The parameter ids are written even when they are 0, though GetParams treats them
                // as optional.
                id = Item.OwnerDocument.CreateAttribute("id_parameter");
                id.Value = IdParameter.ToString();
                Item.Attributes.Append(id);

                id = Item.OwnerDocument.CreateAttribute("id_param_type");
                id.Value = IdParamType.ToString();
                Item.Attributes.Append(id);

                id = Item.OwnerDocument.CreateAttribute("id_sub_type");
                id.Value = IdParamSubtype.ToString();
                Item.Attributes.Append(id);

                id = Item.OwnerDocument.CreateAttribute("type");
                id.Value = ItemType.ToString();
                Item.Attributes.Append(id);

                // A CultureInfo with an empty name is the invariant culture, so doubles are
                // written with a period whatever the system locale; for example, 12.5 is stored as
                // 12.5 and not 12,5. GetParams reads them back with the same culture.
                System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("");

                id = Item.OwnerDocument.CreateAttribute("max_value");
                id.Value = MaxValue.ToString(ci.NumberFormat);
                Item.Attributes.Append(id);

                id = Item.OwnerDocument.CreateAttribute("min_value");
                id.Value = MinValue.ToString(ci.NumberFormat);
                Item.Attributes.Append(id);

                id = Item.OwnerDocument.CreateAttribute("control_value");
                // The enum member name is stored here, and GetParams compares it against the
                // literal strings Max, Min and Both.
                id.Value = ControlValue.ToString();
                Item.Attributes.Append(id);

                // The condition's name is kept as the element text, not as an attribute.
                Item.InnerText = Name;

                // The node is attached to items here, so callers need not append the returned
                // node; ParamsToXml ignores the return value.
                items.AppendChild(Item);

                return Item;
            }
            public override void GetParams(XmlNode node)
            {
                System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("");

                // Id and control_value are required and throw NullReferenceException when absent.
                // The three parameter ids are optional and keep their current values if missing.
                ItemId = Convert.ToInt32(node.Attributes["Id"].Value);
                if (node.Attributes["id_parameter"] != null)
                    IdParameter = Convert.ToInt32(node.Attributes["id_parameter"].Value);
                if (node.Attributes["id_param_type"] != null)
                    IdParamType = Convert.ToInt32(node.Attributes["id_param_type"].Value);
                if (node.Attributes["id_sub_type"] != null)
                    IdParamSubtype = Convert.ToInt32(node.Attributes["id_sub_type"].Value);
                Name = node.InnerText;
                string sControl = node.Attributes["control_value"].Value;

                // Only the bounds that the stored mode uses are read; the other bound keeps its
                // current value, which for a new item is the default 100 or 0, even though
                // CreateNode always writes both. An unrecognized control_value leaves ControlValue
                // and both bounds unchanged.
                if (sControl == "Max")
                {
                    ControlValue = EAnalogValueControl.Max;
                    MaxValue = Convert.ToDouble(node.Attributes["max_value"].Value, ci.NumberFormat);
                }
                if (sControl == "Min")
                {
                    ControlValue = EAnalogValueControl.Min;
                    MinValue = Convert.ToDouble(node.Attributes["min_value"].Value, ci.NumberFormat);
                }
                if (sControl == "Both")
                {
                    ControlValue = EAnalogValueControl.Both;
                    MaxValue = Convert.ToDouble(node.Attributes["max_value"].Value, ci.NumberFormat);
                    MinValue = Convert.ToDouble(node.Attributes["min_value"].Value, ci.NumberFormat);
                }
            }
        }
        /// <summary>
        /// Условия определенные бинарными параметрами
        /// </summary>
        public class AlarmItemBinary : AlarmItem
        {
            /// <summary>
            /// A new binary condition starts with the expected value true.
            /// </summary>
            private bool mAlarmValue = true;

            /// <summary>
            /// Конструктор для создания экземпляра существующей тревоги. 
            /// </summary>
            /// <param name="id"></param>
            public AlarmItemBinary(int id)
                : base(id, EItemType.Binary)
            {
            }
            /// <summary>
            /// Конструктор для создания нового параметра и последующего добавления в тревоги.
            /// </summary>
            public AlarmItemBinary()
                : base(EItemType.Binary)
            {
                Name = LC.Localizer["AlarmMod.BinaryItemName"];
            }
            /// <summary>
            /// Значение параметра для выполнения условия.
            /// </summary>
            public bool AlarmValue
            {
                get { return mAlarmValue; }
                set { mAlarmValue = value; }
            }
            public override void Copy(AlarmItem src)
            {
                base.Copy(src);
                AlarmItemBinary tmp = (AlarmItemBinary)src;
                mAlarmValue = tmp.AlarmValue;
            }
            public override string ParamsToString()
            {

                // The expected value is shown as the localized true or false text, not as the raw
                // bool.
                return string.Format(LC.Localizer["AlarmMod.FormatItemBinary"], GetParameterName(IdParameter, IdParamType), mAlarmValue ? LC.Localizer["AlarmMod.Text_True"] : LC.Localizer["AlarmMod.Text_False"]);

            }
            public override XmlNode CreateNode(XmlNode items)
            {
                XmlNode Item = items.OwnerDocument.CreateNode(XmlNodeType.Element, "Item", null);
                XmlAttribute id = Item.OwnerDocument.CreateAttribute("Id");
                id.Value = ItemId.ToString();
                Item.Attributes.Append(id);

                id = Item.OwnerDocument.CreateAttribute("id_parameter");
                id.Value = IdParameter.ToString();
                Item.Attributes.Append(id);

                id = Item.OwnerDocument.CreateAttribute("id_param_type");
                id.Value = IdParamType.ToString();
                Item.Attributes.Append(id);

                id = Item.OwnerDocument.CreateAttribute("id_sub_type");
                id.Value = IdParamSubtype.ToString();
                Item.Attributes.Append(id);

                id = Item.OwnerDocument.CreateAttribute("type");
                id.Value = ItemType.ToString();
                Item.Attributes.Append(id);

                id = Item.OwnerDocument.CreateAttribute("alarm_value");
                // bool.ToString writes True or False, which Convert.ToBoolean in GetParams parses
                // back.
                id.Value = AlarmValue.ToString();
                Item.Attributes.Append(id);

                Item.InnerText = Name;

                items.AppendChild(Item);

                return Item;
            }
            public override void GetParams(XmlNode node)
            {
                // Id and alarm_value are required and throw when absent; the three parameter ids
                // are optional and keep their current values.
                ItemId = Convert.ToInt32(node.Attributes["Id"].Value);
                if (node.Attributes["id_parameter"] != null)
                    IdParameter = Convert.ToInt32(node.Attributes["id_parameter"].Value);
                if (node.Attributes["id_param_type"] != null)
                    IdParamType = Convert.ToInt32(node.Attributes["id_param_type"].Value);
                if (node.Attributes["id_sub_type"] != null)
                    IdParamSubtype = Convert.ToInt32(node.Attributes["id_sub_type"].Value);
                Name = node.InnerText;
                AlarmValue = Convert.ToBoolean(node.Attributes["alarm_value"].Value);
            }
        }
        /// <summary>
        /// Условия определенные местоположением
        /// </summary>
        public class AlarmItemLocation : AlarmItem
        {
            /// <summary>
            /// Only one of the two ids drives the description: ParamsToString uses the zone when
            /// IdArea is nonzero and the tag otherwise.
            /// </summary>
            private int mIdArea;
            private int mIdAreaTag;
            /// <summary>
            /// True selects the A or C location format and false the B or D format; new items start
            /// with true.
            /// </summary>
            private bool mInArea = true;

            /// <summary>
            /// Конструктор для создания экземпляра существующей тревоги. 
            /// </summary>
            /// <param name="id"></param>
            public AlarmItemLocation(int id)
                : base(id, EItemType.Location)
            {
            }
            /// <summary>
            /// Конструктор для создания нового параметра и последующего добавления в тревоги.
            /// </summary>
            public AlarmItemLocation() : base(EItemType.Location)
            {
                Name = LC.Localizer["AlarmMod.LocationItemName"];
            }
            /// <summary>
            /// Идентификатор зоны
            /// </summary>
            public int IdArea
            {
                get { return mIdArea; }
                set { mIdArea = value; }
            }
            /// <summary>
            /// Идентификатор объекта(метка)
            /// </summary>
            public int IdAreaTag
            {
                get { return mIdAreaTag; }
                set { mIdAreaTag = value; }
            }
            /// <summary>
            /// Находится ли объект в зоне(условие)
            /// </summary>
            public bool InArea
            {
                get { return mInArea; }
                set { mInArea = value; }
            }
            public override void Copy(AlarmItem src)
            {
                base.Copy(src);
                AlarmItemLocation tmp = (AlarmItemLocation)src;
                mIdArea = tmp.IdArea;
                mIdAreaTag = tmp.IdAreaTag;
                mInArea = tmp.InArea;
            }

            public override string ParamsToString()
            {
                // Example: IdArea 7 with InArea true uses FormatItemLocationA with the zone's
                // name, while IdArea 0 with InArea false uses FormatItemLocationD with the tag's
                // name. A negative IdArea also takes the zone branch, where GetAreaName returns an
                // empty name.
                if (mIdArea != 0)
                {
                    if (mInArea)
                        return string.Format(LC.Localizer["AlarmMod.FormatItemLocationA"], GetAreaName(mIdArea));
                    else
                        return string.Format(LC.Localizer["AlarmMod.FormatItemLocationB"], GetAreaName(mIdArea));
                }
                else
                {
                    if (mInArea)
                        return string.Format(LC.Localizer["AlarmMod.FormatItemLocationC"], GetTagName(mIdAreaTag));
                    else
                        return string.Format(LC.Localizer["AlarmMod.FormatItemLocationD"], GetTagName(mIdAreaTag));
                }
            }
            /// <summary>
            /// Returns an empty string, never null, when the id is not positive, when the area
            /// cache is unavailable or not an AreaCache, or when the area is absent, so the format
            /// always receives a string.
            /// </summary>
            private string GetAreaName(int idArea)
            {
                string areaName = "";
                if (idArea <= 0)
                    return areaName;
                // The cache is fetched on every call through AGS.CacheMgr, and the as cast gives
                // null if the returned cache is of another type.
                var cache = AGS.CacheMgr.GetCache(CardFiles.AREA, FentaTo.CacheRefreshType.Custom) as AreaCache;
                if (cache == null)
                    return areaName;
                AreaObj obj = cache.TryGetItem(idArea);
                if (obj == null)
                    return areaName;
                areaName = obj.Name;
                return areaName;
            }
            /// <summary>
            /// This lookup has the same fallbacks as GetAreaName, but goes through the area tag
            /// cache.
            /// </summary>
            private string GetTagName(int idAreaTag)
            {
                string tagName = "";
                if (idAreaTag <= 0)
                    return tagName;
                var cache = AGS.CacheMgr.GetCache(CardFiles.AREATAGS, FentaTo.CacheRefreshType.Custom) as AreaTagsCache;
                if (cache == null)
                    return tagName;
                var obj = cache.TryGetItem(idAreaTag);
                if (obj == null)
                    return tagName;
                tagName = obj.Name;
                return tagName;
            }
            /// <summary>
            /// Unlike analog and binary items, no id_parameter, id_param_type or id_sub_type
            /// attributes are written, and GetParams reads none, so those base fields are not kept
            /// through XML for location items.
            /// </summary>
            public override XmlNode CreateNode(XmlNode items)
            {
                XmlNode Item = items.OwnerDocument.CreateNode(XmlNodeType.Element, "Item", null);
                XmlAttribute id = Item.OwnerDocument.CreateAttribute("Id");
                id.Value = ItemId.ToString();
                Item.Attributes.Append(id);

                id = Item.OwnerDocument.CreateAttribute("type");
                id.Value = ItemType.ToString();
                Item.Attributes.Append(id);

                id = Item.OwnerDocument.CreateAttribute("id_area");
                id.Value = IdArea.ToString();
                Item.Attributes.Append(id);

                Item.InnerText = Name;

                id = Item.OwnerDocument.CreateAttribute("id_area_tag");
                id.Value = IdAreaTag.ToString();
                Item.Attributes.Append(id);

                Item.InnerText = Name;

                id = Item.OwnerDocument.CreateAttribute("in_area");
                id.Value = InArea.ToString();
                Item.Attributes.Append(id);

                Item.InnerText = Name;

                items.AppendChild(Item);

                return Item;
            }
            public override void GetParams(XmlNode node)
            {
                ItemId = Convert.ToInt32(node.Attributes["Id"].Value);
                Name = node.InnerText;
                // id_area is required and throws when absent. id_area_tag and in_area are optional
                // and keep their current values, so a missing in_area on a freshly built item
                // stays true.
                IdArea = Convert.ToInt32(node.Attributes["id_area"].Value);
                if (node.Attributes["id_area_tag"] != null)
                    IdAreaTag = Convert.ToInt32(node.Attributes["id_area_tag"].Value);
                if (node.Attributes["in_area"] != null)
                    InArea = Convert.ToBoolean(node.Attributes["in_area"].Value);
            }
        }
        /// <summary>
        /// Условие определенное идентификацией сотрудника.
        /// </summary>
        public class AlarmItemRFID : AlarmItem
        {
            private int mIdWorker;
            private ERFIDCompareType mCompareType;

            /// <summary>
            /// Конструктор для создания экземпляра существующей тревоги. 
            /// </summary>
            /// <param name="id"></param>
            public AlarmItemRFID(int id)
                : base(id, EItemType.RFID)
            {
            }
            /// <summary>
            /// Конструктор для создания нового параметра и последующего добавления в тревоги.
            /// </summary>
            public AlarmItemRFID()
                : base(EItemType.RFID)
            {
                Name = LC.Localizer["AlarmMod.RFIDItemName"];
            }
            /// <summary>
            /// Тип условия
            /// </summary>
            public ERFIDCompareType CompareType
            {
                get { return mCompareType; }
                set { mCompareType = value; }
            }
            /// <summary>
            /// Id сотрудника
            /// </summary>
            public int IdWorker
            {
                get { return mIdWorker; }
                set { mIdWorker = value; }
            }
            public override void Copy(AlarmItem src)
            {
                base.Copy(src);
                AlarmItemRFID tmp = (AlarmItemRFID)src;
                mIdWorker = tmp.IdWorker;
                mCompareType = tmp.CompareType;
            }

            public override string ParamsToString()
            {
                // Example: CompareType Identical with IdWorker 12 formats the current-worker label
                // with that worker's cached name. An enum value outside the four cases yields an
                // empty label.
                return string.Format(LC.Localizer["AlarmMod.FormatRFID"], GetCompareName(mCompareType), GetWorkerName(mIdWorker));
            }
            private string GetWorkerName(int idWorker)
            {
                string workerName = "";
                // Only 0 returns early here, while the area and tag lookups also reject negative
                // ids; any other id goes to the worker cache, and a miss still gives an empty
                // string.
                if (idWorker == 0)
                    return workerName;
                var cache = AGS.CacheMgr.GetCache(CardFiles.WORKERS, FentaTo.CacheRefreshType.Customizable) as WorkersCache;
                if (cache == null)
                    return workerName;
                var obj = cache.TryGetItem(idWorker);
                if (obj == null)
                    return workerName;
                // The worker object's ToString is used as the display name.
                workerName = obj.ToString();
                return workerName;
            }
            private string GetCompareName(ERFIDCompareType cType)
            {
                switch (cType)
                {
                    case ERFIDCompareType.Anyone:
                        return LC.Localizer["AlarmMod.LabelAnyWorker"];
                    case ERFIDCompareType.None:
                        return LC.Localizer["AlarmMod.LabelNoWorker"];
                    case ERFIDCompareType.Identical:
                        return LC.Localizer["AlarmMod.LabelCurrentWorker"];
                    case ERFIDCompareType.Different:
                        return LC.Localizer["AlarmMod.LabelOtherWorker"];
                }
                return "";
            }
            public override XmlNode CreateNode(XmlNode items)
            {
                XmlNode Item = items.OwnerDocument.CreateNode(XmlNodeType.Element, "Item", null);
                XmlAttribute id = Item.OwnerDocument.CreateAttribute("Id");
                id.Value = ItemId.ToString();
                Item.Attributes.Append(id);

                id = Item.OwnerDocument.CreateAttribute("type");
                id.Value = ItemType.ToString();
                Item.Attributes.Append(id);

                id = Item.OwnerDocument.CreateAttribute("id_worker");
                id.Value = IdWorker.ToString();
                Item.Attributes.Append(id);

                Item.InnerText = Name;

                id = Item.OwnerDocument.CreateAttribute("compare_type");
                // CompareType is stored as its number, for example 2, while type is stored as a
                // member name, so GetParams converts it back with Convert.ToInt32 and a cast.
                // Renumbering ERFIDCompareType changes the meaning of stored items.
                id.Value = ((int)CompareType).ToString("D");
                Item.Attributes.Append(id);

                Item.InnerText = Name;

                items.AppendChild(Item);

                return Item;
            }
            public override void GetParams(XmlNode node)
            {
                // Id, id_worker and compare_type are all required, and a missing one throws
                // NullReferenceException. A number with no matching ERFIDCompareType member is
                // still accepted by the cast and later gives an empty label.
                ItemId = Convert.ToInt32(node.Attributes["Id"].Value);
                Name = node.InnerText;
                IdWorker = Convert.ToInt32(node.Attributes["id_worker"].Value);
                CompareType = (ERFIDCompareType)Convert.ToInt32(node.Attributes["compare_type"].Value);
            }
        }

        #endregion

        /// <summary>
        /// Each item's position in this list sets the ItemId that ParamsToXml writes.
        /// </summary>
        private List<AlarmItem> mItems;
        /// <summary>
        /// Starting empty rather than null means own_name always has a value to write.
        /// </summary>
        private string mOwnName = "";

        public ComplexAlarm(int alarmType)
            : base(alarmType)
        {
            // The item list starts empty, so Items is not null unless replaced through its setter.
            TypeGroup = ETypeGroup.Complex;
            mItems = new List<AlarmItem>();
        }

        /// <summary>
        /// The setter stores the caller's list reference, so later changes through either side are
        /// seen by both.
        /// </summary>
        public List<AlarmItem> Items
        {
            get { return mItems; }
            set { mItems = value; }
        }
        public string OwnName
        {
            get { return mOwnName; }
            set { mOwnName = value; }
        }
        public override string ParamsToString()
        {
            // Only the time delay is summarized; each condition describes itself through its own
            // ParamsToString.
            return string.Format(LC.Localizer["AlarmMod.FormatComplexAlarm"], TimeDelay);
        }
        public override string ParamsToXml()
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode root = xmlDoc.CreateNode(XmlNodeType.Element, "Params", null);
            StoreBaseOptions(root);
            CreateNode(root, "own_name", OwnName, EAlarmParamType.Text);
            // The returned alarm_items node receives the Item elements that each item's CreateNode
            // appends.
            XmlNode items = CreateNode(root, "alarm_items", "", EAlarmParamType.Xml);
            for (int i = 0; i < mItems.Count; i++)
            {
                var item = mItems[i];
                // On every save the ids are renumbered from 1 in list order, overwriting the ids
                // held by the items; for example, three items loaded as 4, 7 and 9 are saved as 1,
                // 2 and 3.
                item.ItemId = i + 1;
                item.CreateNode(items);
            }
            // The root is attached only after its children are built; OuterXml then returns the
            // whole document as one string.
            xmlDoc.AppendChild(root);
            return xmlDoc.OuterXml;
        }
        public override bool ParamsFromXml(string xml)
        {
            // Empty input or a missing data root returns false before any state changes.
            if (xml == "")
                return false;
            var dataNode = GetDataRoot(xml);
            if (dataNode == null)
                return false;
            // Base options are loaded first; a grace_period Param below then sets TimeDelay again
            // if present.
            LoadBaseOptions(dataNode);
            foreach (XmlNode node in dataNode.ChildNodes)
            {
                if (node.Name == "Param" && node.Attributes["Key"] != null)
                {
                    if (node.Attributes["Key"].Value == "grace_period")
                    {
                        TimeDelay = Convert.ToInt32(node.Attributes["Value"].Value);
                    }
                    else if (node.Attributes["Key"].Value == "own_name")
                    {
                        OwnName = node.Attributes["Value"].Value;
                    }
                    else if (node.Attributes["Key"].Value == "alarm_items")
                    {
                        // Parsed items are appended to the existing list without clearing it
                        // first, so loading into an alarm that already has items adds to them.
                        foreach (XmlNode item in node.ChildNodes)
                        {
                            AlarmItem tmp = null;
                            // Each Item must carry a type attribute or this throws
                            // NullReferenceException; type names other than the four are skipped.
                            // The parameterless constructor gives a default name that GetParams
                            // then replaces with the element text.
                            if (item.Attributes["type"].Value == "Analog")
                                tmp = new AlarmItemAnalog();
                            else if (item.Attributes["type"].Value == "Binary")
                                tmp = new AlarmItemBinary();
                            else if (item.Attributes["type"].Value == "Location")
                                tmp = new AlarmItemLocation();
                            else if (item.Attributes["type"].Value == "RFID")
                                tmp = new AlarmItemRFID();
                            if (tmp != null)
                            {
                                tmp.GetParams(item);
                                mItems.Add(tmp);
                            }
                        }
                    }
                }
            }
            // Returns true once the data root is found, even when no alarm_items Param is present.
            return true;
        }
        public override void Copy(Alarms src)
        {
            base.Copy(src);
            // src must be a ComplexAlarm, or the as cast gives null and the reads below throw.
            // Items are rebuilt as new instances of the matching subclass, so the copy shares no
            // item objects with src. Items whose ItemType is not one of the four are dropped, and
            // new items are added after any already in the list.
            ComplexAlarm tmp = src as ComplexAlarm;
            mOwnName = tmp.OwnName;
            foreach (AlarmItem oldItem in tmp.Items)
            {
                AlarmItem ai = null;
                switch (oldItem.ItemType)
                {
                    case EItemType.Analog:
                        ai = new AlarmItemAnalog();
                        break;
                    case EItemType.Binary:
                        ai = new AlarmItemBinary();
                        break;
                    case EItemType.Location:
                        ai = new AlarmItemLocation();
                        break;
                    case EItemType.RFID:
                        ai = new AlarmItemRFID();
                        break;
                    default:
                        continue;
                }
                // The item's Copy overwrites the constructor's localized default name and also
                // copies ItemId and ItemType from the source item.
                ai.Copy(oldItem);
                mItems.Add(ai);
            }
        }
    }
}
