using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

using FentaTo;
using Torlafen.DataTypes;
using Torlafen.Kernel;

using Torlafen.LangTools;
using FentaTo.Log;

namespace Torlafen.Alarms
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    /// <summary>
    /// Base alarm rule: name, active window or shift, day options, watched objects and recipients.
    /// Subclasses set TypeGroup and override the XML, text and copy methods. Start and Stop carry
    /// only a time of day; the date part is ignored when formatting and saving.
    /// </summary>
    public class Alarms
    {
        /// <summary>
        /// Name of the alarm
        /// </summary>
        private string mName;

        /// <summary>
        /// Alarm type ID, take from Cards - MO Alarms type
        /// </summary>
        private int mIdAlarmType;

        /// <summary>
        /// Alarm type group, set by derect class
        /// </summary>
        private ETypeGroup mTypeGroup;

        /// <summary>
        /// Index of the alarm in DB
        /// </summary>
        private int mIdAlarmDef = -1;

        /// <summary>
        /// Start time for alarm
        /// </summary>
        private DateTime mStart = new DateTime(2000, 1, 1, 0, 0, 0);

        /// <summary>
        /// Stop time for alarm
        /// </summary>
        private DateTime mStop = new DateTime(2000, 1, 2, 0, 0, 0);

        /// <summary>
        /// Alarm is active on week days - Mon-Fri
        /// </summary>
        private bool mWorkDays = true;

        /// <summary>
        /// Alarm is active on Sat-Sun
        /// </summary>
        private bool mWeekends = true;

        /// <summary>
        /// Symbol overlay for the alarm
        /// </summary>
        private string mSymbol;

        /// <summary>
        /// MeasureObject object is archive
        /// </summary>
        private EArchived mArchived;

        /// <summary>
        /// /// List of MeasureObjects bound with this alarm
        /// </summary>
        private List<AlarmObject> mAlarmObjects = new List<AlarmObject>();

        /// <summary>
        /// /// List of receivers bound with this alarm
        /// </summary>
        private List<AlarmReceiver> mReceivers = new List<AlarmReceiver>();

        /// <summary>
        /// Alarm is shift period
        /// </summary>
        private bool mShiftPeriod;

        /// <summary>
        /// Shift index for alarm e.g. 1
        /// </summary>
        private int mShift;

        /// <summary>
        /// -1 is the default when no delay is set. It is saved and loaded as is, so -1 also
        /// round-trips through XML.
        /// </summary>
        private int mTimeDelay = -1;

        /// <summary>
        /// Null means no weekday is set. The "day" param is then left out of the XML, and loading
        /// does not reset a value already set.
        /// </summary>
        private DayOfWeek? mDay = null;

        public bool NotifyOnAlertEnd { get; set; }

        /// <summary>
        /// Only the type ID is set here. TypeGroup is left at its default until a derived
        /// constructor sets it.
        /// </summary>
        public Alarms(int alarmType)
        {
            mIdAlarmType = alarmType;
        }

        /// <summary>
        /// Name of the alarm
        /// </summary>
        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }


        /// <summary>
        /// Alarm type ID, take from Cards - MO Alarms type
        /// </summary>
        public int IdAlarmType
        {
            get { return mIdAlarmType; }
            set { mIdAlarmType = value; }
        }

        /// <summary>
        /// Alarm type group, set by derect class
        /// </summary>
        public ETypeGroup TypeGroup
        {
            get { return mTypeGroup; }
            protected set { mTypeGroup = value; }
        }

        /// <summary>
        /// Symbol overlay for the alarm
        /// </summary>
        public String Symbol
        {
            get { return mSymbol; }
            set { mSymbol = value; }
        }

        /// <summary>
        /// MeasureObject object is archive
        /// </summary>
        public EArchived Archived
        {
            get { return mArchived; }
            set { mArchived = value; }
        }


        /// <summary>
        /// Index of the alarm in DB
        /// </summary>
        public int IdAlarmDef
        {
            get { return mIdAlarmDef; }
            set { mIdAlarmDef = value; }
        }


        /// <summary>
        /// /// List of receivers bound with this alarm
        /// </summary>
        public List<AlarmReceiver> Receivers
        {
            get { return mReceivers; }
            set { mReceivers = value; }
        }

        /// <summary>
        /// List of MeasureObjects bound with this alarm
        /// </summary>
        public List<AlarmObject> AlarmObjects
        {
            get { return mAlarmObjects; }
            set { mAlarmObjects = value; }
        }

        /// <summary>
        /// Alarm is shift period
        /// </summary>
        public bool ShiftPeriod
        {
            get { return mShiftPeriod; }
            set { mShiftPeriod = value; }
        }

        /// <summary>
        /// Start time for alarm
        /// </summary>
        public DateTime Start
        {
            get { return mStart; }
            set { mStart = value; }
        }

        /// <summary>
        /// Stop time for alarm
        /// </summary>
        public DateTime Stop
        {
            get { return mStop; }
            set { mStop = value; }
        }

        /// <summary>
        /// Alarm is active on week days - Mon-Fri
        /// </summary>
        public bool WorkDays
        {
            get { return mWorkDays; }
            set { mWorkDays = value; }
        }

        /// <summary>
        /// Alarm is active on Sat-Sun
        /// </summary>
        public bool Weekends
        {
            get { return mWeekends; }
            set { mWeekends = value; }
        }
        /// <summary>
        /// Shift index for alarm e.g. 1
        /// </summary>
        public int Shift
        {
            get { return mShift; }
            set { mShift = value; }
        }

        /// <summary>
        /// Time delay after message send
        /// </summary>
        public int TimeDelay
        {
            get { return mTimeDelay; }
            set { mTimeDelay = value; }
        }

        /// <summary>
        /// Day of week - weekly alarms
        /// </summary>
        public DayOfWeek? Day
        {
            get { return mDay; }
            set { mDay = value; }
        }

        /// <summary>
        /// Get parameter/sensor name
        /// </summary>
        /// <param name="id">ID of sensor or parameter</param>
        /// <param name="idType">ID of parameter or sensor</param>
        /// <returns>Parameter/sensor name</returns>
        public static string GetParameterName(int id, int idType)
        {
            // A positive id is looked up in the parameters cache, which is refreshed on each call.
            // Zero or a negative id falls back to the built-in parameter type names keyed by
            // idType.
            if (id > 0)
            {
                ParametersCache parCache = AGS.CacheMgr.GetCache(CardFiles.Parameters, CacheRefreshType.Refresh) as ParametersCache;
                if (parCache == null)
                    return "";

                ParameterObj par = parCache.TryGetItem(id);
                if (par == null)
                    return "";
                else
                    return par.Name;
            }
            else
            {
                // The dictionary indexer throws KeyNotFoundException when idType has no entry.
                return MOParamTypes.Dict[(ParamTypes)idType];
            }
        }

        /// <summary>
        /// Create the Xml document with the params  
        /// </summary>
        /// <returns>Xml document with params</returns>
        public virtual string ParamsToXml()
        {
            // The base has no extra params. Null here means nothing to store.
            return null;
        }

        /// <summary>
        /// Load the object params from XML string
        /// </summary>
        /// <param name="xml">XML string with params</param>
        /// <returns>True, if load params success</returns>
        public virtual bool ParamsFromXml(string xml)
        {
            // The base accepts any input without reading it, so loading a plain alarm always
            // succeeds.
            return true;
        }

        /// <summary>
        /// Gets additional parameters to string
        /// </summary>
        /// <returns>Additional params to string</returns>
        public virtual string ParamsToString()
        {
            return null;
        }

        /// <summary>
        /// Gets the time option params to string
        /// </summary>
        /// <returns>Time params to string</returns>
        public virtual string TimeOptionsToString()
        {
            string str = "";
            if (!mShiftPeriod)
            {
                // Equal start and stop times mean the whole day. The defaults, 00:00 to 00:00 on
                // the next day, therefore show as full day.
                if (mStart.TimeOfDay != mStop.TimeOfDay)
                    str = String.Format(LC.Localizer["AlarmMod.TimeOptionFrmt"],
                        mStart.ToString("HH:mm:ss"), mStop.ToString("HH:mm:ss"));
                else
                    str = LC.Localizer["Common.FullDay"];

                // dny
                if (mWorkDays)
                    str += String.Format(", {0}", LC.Localizer["Common.LabelWorkDays"]);

                // vikendy
                if (mWeekends)
                    str += String.Format(", {0}", LC.Localizer["Common.LabelWeekends"]);
            }
            else
                return String.Format(LC.Localizer["AlarmMod.ShiftTimeOption"], GetShiftName(mShift));

            return str;
        }

        /// <summary>
        /// Gets the shift name by shift ID
        /// If ID is all shift it returns "All shifts"
        /// 
        /// </summary>
        /// <param name="shift">Shift ID</param>
        /// <returns>Shift name</returns>
        private string GetShiftName(int shift)
        {
            // 0 means all shifts, 1 to 3 are looked up by order number among the shift schedule
            // tasks, and 4 means free time. Any other value, or a shift with no matching task,
            // gives an empty name.
            switch (shift)
            {
                case 0:
                    return LC.Localizer["Common.AllShifts"];
                case 1:
                case 2:
                case 3:

                    ScheduleTaskCache taskCache = AGS.CacheMgr.GetCache(CardFiles.ScheduleTasks) as ScheduleTaskCache;
                    if (taskCache == null)
                        return "";

                    foreach (ScheduleTaskObj task in taskCache.Items)
                    {
                        if (task.TaskType == (int)ScheduleTaskType.Shift
                            && task.OrderNumber == shift)
                            return task.Name;
                    }

                    return "";
                case 4:
                    return LC.Localizer["Common.FreeTime"];

                default:
                    return "";
            }
        }

        /// <summary>
        /// Check, if data of the alarm object are right
        /// </summary>
        /// <returns></returns>
        public virtual bool CheckData()
        {
            return true;
        }

        /// <summary>
        /// Copy params from other alarm
        /// </summary>
        /// <param name="src">Source alarm</param>
        public virtual void Copy(Alarms src)
        {
            // The lists are cleared and refilled rather than replaced, so this alarm keeps its own
            // list instances. The AlarmObject and AlarmReceiver items themselves are shared with
            // src.
            mAlarmObjects.Clear();
            mAlarmObjects.AddRange(src.AlarmObjects);
            mReceivers.Clear();
            mReceivers.AddRange(src.Receivers);
            // IdAlarmType and TypeGroup are not copied; they keep this instance's values.
            mDay = src.Day;
            mShift = src.Shift;
            mShiftPeriod = src.ShiftPeriod;
            mStart = src.Start;
            mStop = src.Stop;
            mSymbol = src.Symbol;
            mName = src.Name;
            mWeekends = src.Weekends;
            mWorkDays = src.WorkDays;
            mArchived = src.Archived;
            mIdAlarmDef = src.IdAlarmDef;
            mTimeDelay = src.TimeDelay;
            NotifyOnAlertEnd = src.NotifyOnAlertEnd;
        }

        /// <summary>
        /// Create the XML node and append existing node
        /// </summary>
        /// <param name="elem">Existing node</param>
        /// <param name="key">XML node key</param>
        /// <param name="value">XML value</param>
        /// <param name="pType">XML node type</param>
        /// <returns>Create node</returns>
        protected XmlNode CreateNode(XmlNode elem, string key, string value, EAlarmParamType pType)
        {
            // Every param is stored as a <Param Key=".." Type=".." Value=".."/> element. Loaders
            // match on the element name "Param" and the "Key" attribute, so these names must stay
            // in sync with LoadBaseOptions and the derived loaders.
            XmlNode newNode = elem.OwnerDocument.CreateNode(XmlNodeType.Element, "Param", null);

            XmlAttribute attr = newNode.OwnerDocument.CreateAttribute("Key");
            attr.Value = key;
            newNode.Attributes.Append(attr);

            attr = newNode.OwnerDocument.CreateAttribute("Type");
            attr.Value = pType.ToString();
            newNode.Attributes.Append(attr);

            attr = newNode.OwnerDocument.CreateAttribute("Value");
            attr.Value = value;
            newNode.Attributes.Append(attr);

            elem.AppendChild(newNode);
            return newNode;
        }

        /// <summary>
        /// Get the Xml data root of xml string
        /// </summary>
        /// <param name="xml">Xml string</param>
        /// <returns>Data root node</returns>
        protected XmlNode GetDataRoot(string xml)
        {
            // An empty string returns null without logging. A null string is not caught here; it
            // reaches LoadXml inside the try.
            if (xml == "")
                return null;

            XmlDocument doc = new XmlDocument();
            try
            {
                // Malformed XML is logged and returns null instead of throwing, so callers only
                // need to check for null.
                doc.LoadXml(xml);
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                return null;
            }

            // Only a document element named "Params" is accepted, which matches what ParamsToXml
            // writes.
            XmlNode root = doc["Params"];
            if (root == null)
            {
                Logs.Log(Logs.LogLevel.Error, "Invalid xml file: \"" + xml + "\". Alarm root node must be 'Params'.");
                return null;
            }
            return root;
        }

        /// <summary>
        /// Store the base alarm options
        /// </summary>
        /// <param name="root">Xmlnode for store options</param>
        protected void StoreBaseOptions(XmlNode root)
        {
            CreateNode(root, "shift_period", ShiftPeriod.ToString(), EAlarmParamType.Bit);
            // Only the time of day is written. On load Convert.ToDateTime gives today's date with
            // that time, so the date part does not round-trip.
            CreateNode(root, "start", Start.ToString("HH:mm:ss"), EAlarmParamType.Time);
            CreateNode(root, "stop", Stop.ToString("HH:mm:ss"), EAlarmParamType.Time);
            CreateNode(root, "work_days", WorkDays.ToString(), EAlarmParamType.Bit);
            CreateNode(root, "weekends", Weekends.ToString(), EAlarmParamType.Bit);
            CreateNode(root, "shift", Shift.ToString(), EAlarmParamType.Int);
            CreateNode(root, "time_delay", TimeDelay.ToString(), EAlarmParamType.Int);
            if (Day.HasValue)
                CreateNode(root, "day", ((int)Day.Value).ToString("D"), EAlarmParamType.Int);
            CreateNode(root, "notify_on_alert_end", NotifyOnAlertEnd.ToString(), EAlarmParamType.Bit);
        }

        /// <summary>
        /// Load the base alarm options from <paramref name="root"/>
        /// </summary>
        /// <param name="root">Root node of xml</param>
        protected void LoadBaseOptions(XmlNode root)
        {
            // Unknown keys are skipped, so derived classes can put their own params in the same
            // Params node. A matching Param without a "Value" attribute throws
            // NullReferenceException, and a value that does not parse throws FormatException;
            // neither is caught here.
            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.Name == "Param" && node.Attributes["Key"] != null)
                {
                    switch (node.Attributes["Key"].Value)
                    {
                        case "start":
                            // Parsed with the current culture, so a "HH:mm:ss" string that the
                            // current culture cannot read throws FormatException.
                            this.Start = Convert.ToDateTime(node.Attributes["Value"].Value);
                            break;
                        case "stop":
                            this.Stop = Convert.ToDateTime(node.Attributes["Value"].Value);
                            break;
                        case "shift_period":
                            this.ShiftPeriod = Convert.ToBoolean(node.Attributes["Value"].Value);
                            break;
                        case "work_days":
                            this.WorkDays = Convert.ToBoolean(node.Attributes["Value"].Value);
                            break;
                        case "weekends":
                            this.Weekends = Convert.ToBoolean(node.Attributes["Value"].Value);
                            break;
                        case "shift":
                            this.Shift = Convert.ToInt32(node.Attributes["Value"].Value);
                            break;
                        case "time_delay":
                            this.TimeDelay = Convert.ToInt32(node.Attributes["Value"].Value);
                            break;
                        case "day":
                            // Any integer is cast without range checks, so a value outside 0 to 6
                            // gives a DayOfWeek with no named member.
                            this.Day = (DayOfWeek)Convert.ToInt32(node.Attributes["Value"].Value);
                            break;
                        case "notify_on_alert_end":
                            NotifyOnAlertEnd = Convert.ToBoolean(node.Attributes["Value"].Value);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// To string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Gets the alarm object string, this string is used for display in GridControl Objects column.
        /// 
        /// Next string can be returned by this method:
        /// "No object" - alarm haven't alarm objects.
        /// "Many objects" - alarm haven more as one alarm objects.
        /// "Alarm to object {objname}" - alarm have one object for vehicle.
        /// "Alarm to owner {orgunitname}" - alarm have one object for OrgUonit (group).
        /// "For company {orgunitname}" - alarm have one alarm object for OrgUnitOwner
        /// </summary>
        /// <returns>Alarm object string</returns>
        public string GetObjects()
        {
            if (mAlarmObjects.Count == 0)
                return LC.Localizer["AlarmMod.NoObjects"];

            if (mAlarmObjects.Count == 1)
            {
                AlarmObject alObj = mAlarmObjects[0];
                //vsetky objekty
                if (alObj.Relation == EAlarmRelation.Group && alObj.IdOwner != -1)
                {
                    // GetItem results and the cache casts are used without null checks, so a
                    // missing cache or an unknown ID throws here.
                    OrgUnitObj org = (AGS.CacheMgr.GetCache(CardFiles.OrgUnit, CacheRefreshType.None) as OrgUnitCache).GetItem(alObj.IdOwner);
                    if (org.Parent != null)
                        return String.Format(LC.Localizer["AlarmMod.AlarmForOwner"], org.Name);

                    return LC.Localizer["AlarmMod.AllObjects"];
                }
                else if (alObj.Relation == EAlarmRelation.NoObject)
                {
                    return LC.Localizer["AlarmMod.NoObjects"];
                }

                //Alarm na objekt
                if (alObj.IdMeasureObject != -1)
                {
                    MeasureObjectObj mo = (AGS.CacheMgr.GetCache(CardFiles.MeasureObjects, CacheRefreshType.None) as MeasureObjectsCache).
                        GetItem(alObj.IdMeasureObject);

                    return String.Format(LC.Localizer["AlarmMod.AlarmForObject"], mo.Name);
                }

                //Alarm na organizacnu jednotku
                OrgUnitObj ou = (AGS.CacheMgr.GetCache(CardFiles.OrgUnit, CacheRefreshType.None) as OrgUnitCache).
                    GetItem(alObj.IdOwner);

                return String.Format(LC.Localizer["AlarmMod.AlarmForOwner"], ou.Name);
            }
            return LC.Localizer["AlarmMod.ManyObjects"];
        }

        /// <summary>
        /// Check, if permission for owner of alarm's measure object alarms exists
        /// </summary>
        /// <returns>True, if all permissions exist</returns>
        public bool HavePermission()
        {
            // Every bound object must pass the check, and an empty list passes. For a vehicle the
            // check uses the vehicle's current owner from the cache, not the IdOwner stored on the
            // alarm object.
            foreach (AlarmObject alObj in mAlarmObjects)
            {
                int idOwner = alObj.IdOwner;

                if (alObj.IdMeasureObject != -1)
                {
                    MeasureObjectsCache moCache = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects, CacheRefreshType.None) as MeasureObjectsCache;

                    idOwner = moCache.GetItem(alObj.IdMeasureObject).IdOwner;
                }

                if (!AGS.Glob.User.HasAccestToOwner(idOwner))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Check, if some object (vehicle or group) is added into this alarm
        /// </summary>
        /// <returns>True if some vehicle or group as added into this alarm</returns>
        public bool AnyObjects()
        {
            foreach (AlarmObject ao in mAlarmObjects)
            {
                if (ao.Relation != EAlarmRelation.NoObject)
                    return true;
            }
            return false;
        }

    }

    /// <summary>
    /// Index of an alarm's objects, split into owner relations and vehicle relations, used to test
    /// whether a vehicle is covered by the alarm.
    /// </summary>
    public class AlarmRelation
    {
        private readonly Dictionary<int, EAlarmRelation> RelationsToOwners = new Dictionary<int, EAlarmRelation>();
        private readonly Dictionary<int, EAlarmRelation> RelationsToVehicles = new Dictionary<int, EAlarmRelation>();

        public AlarmRelation(Alarms alarm)
        {
            foreach (var ao in alarm.AlarmObjects)
            {
                // A positive IdOwner files the entry under owners; anything else is keyed by
                // measure object ID. Dictionary.Add throws ArgumentException on a duplicate key,
                // e.g. two objects for the same owner.
                if (ao.IdOwner > 0)
                    RelationsToOwners.Add(ao.IdOwner, ao.Relation);
                else
                    RelationsToVehicles.Add(ao.IdMeasureObject, ao.Relation);
            }
        }

        /// <summary>
        /// Will scan mo.IdOwner chain to find alarm relation in owners
        /// </summary>
        public bool IsVehicleAssigned(MeasureObjectObj mo, OrgUnitCache orgUnitCache)
        {
            EAlarmRelation relation;
            // A direct vehicle entry is checked first and wins over any owner entry, so a NoObject
            // entry for a vehicle excludes it even when its group is included.
            if (RelationsToVehicles.TryGetValue(mo.Index, out relation))
                return relation == EAlarmRelation.Vehicle;

            // The vehicle's own owner counts for any relation except NoObject.
            if (RelationsToOwners.TryGetValue(mo.IdOwner, out relation))
                return relation != EAlarmRelation.NoObject;

            OrgUnitObj obj = orgUnitCache.TryGetItem(mo.IdOwner);
            if (obj == null || !obj.Parent.HasValue)
                return false;
            // Ancestors above the direct owner count only with a Group relation. The first
            // ancestor that has an entry decides the result, even if it is NoObject.
            obj = orgUnitCache.TryGetItem(obj.Parent.Value);

            while (obj != null)
            {
                if (RelationsToOwners.TryGetValue(obj.Index, out relation))
                    return relation == EAlarmRelation.Group;

                // The walk stops at the root or at a parent missing from the cache. A cycle in the
                // parent links would loop here without end.
                obj = obj.Parent.HasValue ? orgUnitCache.TryGetItem(obj.Parent.Value) : null;
            }

            return false;
        }
    }

}
