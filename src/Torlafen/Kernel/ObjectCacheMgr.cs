/*
 * Keeps in-memory caches of database rows for day calendars, schedule tasks, schedule entries,
 * sensor-device links, devices and area tags. Each cache is built on SqlLogCache with a full-load
 * query and a refresh query, and turns one reader row into its object in Translate. Every query
 * uses the same column layout: the record id first, a slot for the log operation second (null on a
 * full load), then the record's fields, so one Translate serves both queries. Refresh queries
 * collect changes logged since @refTime: rows for operations 1 and 2 rejoin the current record,
 * while operation 3 rows carry only the id and the operation. AreaObj is separate: it loads its
 * own points and tags on demand through the shared AGS connection and writes and reads itself in a
 * binary layout.
 */
using System;
using System.Collections.Generic;
using Torlafen.DataTypes;
using FentaTo;
using System.Data.SqlClient;

namespace Torlafen.Kernel
{

    /// <summary>
    /// Caches calendar days, each with a work-day flag, owner and optional measure object.
    /// </summary>
    public class DayCalendarCache : SqlLogCache<DayCalendarObj>
    {
        /// <summary>
        /// Select query to load all Days from DB.
        /// </summary>
        private const string SelString = "SELECT a.idDayCalendar, null, a.idOwner, a.day, RTRIM(a.name), a.isWorkDay, \r\n                                              a.idMeasureObject, b.idOwner, c.idOwnerParent \r\n                                       FROM DayCalendar a\r\n                                       LEFT JOIN MeasureObjects b ON a.idMeasureObject = b.idMeasureObject\r\n                                       LEFT JOIN Owners c ON a.idOwner = c.idOwner ";

        /// <summary>
        /// The second SELECT of the UNION pads every field column with null so its column count and
        /// order match the first SELECT, as UNION requires. Rows for operation 3 therefore give
        /// Translate only the id and the operation.
        /// </summary>
        private const string RefString = "SELECT DISTINCT a.idDayCalendar, l.operation, a.idOwner, a.day, RTRIM(a.name), a.isWorkDay, a.idMeasureObject, b.idOwner, c.idOwnerParent   FROM Logs l, DayCalendar a LEFT JOIN MeasureObjects b ON a.idMeasureObject = b.idMeasureObject  LEFT JOIN Owners c ON a.idOwner = c.idOwner  WHERE a.idDayCalendar = l.idRec  AND l.idTable = @cacheID  AND l.date >= @refTime  AND l.operation IN (1, 2) UNION SELECT l2.idRec, l2.operation, null, null, null, null, null, null, null   FROM Logs l2  WHERE l2.idTable = @cacheID   AND l2.date >= @refTime   AND l2.operation = 3";

        /// <summary>
        /// Two-level lookup from an int key to a date, then to its work-day flag. The CheckDay
        /// methods only ever read the bucket stored under key 0.
        /// </summary>
        private Dictionary<int, Dictionary<DateTime, bool>> mDays;

        public DayCalendarCache(SqlConnection connection)
            : base(44, connection, SelString, RefString)
        {
        }

        /// <summary>
        /// Returns true and the stored flag when the date part of day is found in the key-0 bucket.
        /// Otherwise it returns false with isWorkDay set to false. The time of day is dropped
        /// first, so any moment of 2024-03-05 matches the entry for 2024-03-05 00:00.
        /// </summary>
        public bool CheckDay(DateTime day, out bool isWorkDay)
        {
            DateTime date = day.Date;
            Dictionary<DateTime, bool> hs;

            if (mDays.TryGetValue(0, out hs) && hs.TryGetValue(date, out isWorkDay))
            {
                return true;
            }
            else
            {
                isWorkDay = false;
                return false;
            }
        }

        /// <summary>
        /// Uses the same key-0 lookup as the two-argument overload.
        /// </summary>
        public bool CheckDay(DateTime day, out bool isWorkDay, int? id)
        {
            DateTime date = day.Date;
            Dictionary<DateTime, bool> hs;

            if (mDays.TryGetValue(0, out hs) && hs.TryGetValue(date, out isWorkDay))
            {
                return true;
            }
            else
            {
                isWorkDay = false;
                return false;
            }
        }

        /// <summary>
        /// Builds and returns a new dictionary each call, so callers get a fresh instance they can
        /// change.
        /// </summary>
        public Dictionary<DateTime, DayCalendarObj> GetDays(int idMO)
        {
            Dictionary<DateTime, DayCalendarObj> hs = new Dictionary<DateTime, DayCalendarObj>();

            return hs;
        }

        /// <summary>
        /// Nullable owner and measure-object columns become null properties. Parent then takes the
        /// measure object's owner (column 7) when a measure object is set, and otherwise the
        /// owner's parent (column 8).
        /// </summary>
        protected override void Translate(ref DayCalendarObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);

            if (!rd.IsDBNull(2))
            {
                obj.IdOwner = rd.GetInt32(2);
            }
            else
            {
                obj.IdOwner = null;
            }

            obj.Day = rd.GetDateTime(3);
            obj.Name = rd.GetString(4);
            obj.IsWorkDay = rd.GetBoolean(5);

            if (!rd.IsDBNull(6))
            {
                obj.IdMeasureObject = rd.GetInt32(6);
            }
            else
            {
                obj.IdMeasureObject = null;
            }

            // Precedence example: with idMeasureObject 12, Parent is column 7 even if column 8
            // also has a value. Parent is null only when both the measure object and column 8 are
            // absent.
            if (obj.IdMeasureObject != null)
                obj.Parent = rd.GetInt32(7);
            else if (!rd.IsDBNull(8))
                obj.Parent = rd.GetInt32(8);
            else
                obj.Parent = null;
        }

        /// <summary>
        /// Returns a live view of the cache dictionary's values, so it reflects later changes to
        /// the cache rather than a snapshot.
        /// </summary>
        public Dictionary<int, DayCalendarObj>.ValueCollection Items
        {
            get { return mItemsColl.Values; }
        }
    }

    /// <summary>
    /// Cached schedule task; its text form is just Name.
    /// </summary>
    public class ScheduleTaskObj : BaseCacheObj
    {
        public string Name;
        public short TaskType;
        public int OrderNumber;


        public override string ToString()
        {
            return string.Format("{0}", Name);
        }
    }

    /// <summary>
    /// Caches schedule tasks with their name, type and order number.
    /// </summary>
    public class ScheduleTaskCache : SqlLogCache<ScheduleTaskObj>
    {
        /// <summary>
        /// Select query to load all ScheduleTask from DB.
        /// </summary>
        private const string SelString = "SELECT a.idScheduleTask, null, RTRIM(a.name), a.taskType, a.orderNumber FROM ScheduleTasks a ";

        private const string RefString = "SELECT DISTINCT a.idScheduleTask, l.operation, RTRIM(a.name), a.taskType, a.orderNumber  FROM Logs l, ScheduleTasks a  WHERE a.idScheduleTask = l.idRec   AND l.idTable = @cacheID  AND l.date >= @refTime  AND l.operation IN (1, 2) UNION SELECT l2.idRec, l2.operation, null, null, null   FROM Logs l2  WHERE l2.idTable = @cacheID   AND l2.date >= @refTime   AND l2.operation = 3";

        public ScheduleTaskCache(SqlConnection connection)
            : base(41, connection, SelString, RefString)
        {
        }

        /// <summary>
        /// A null order number is stored as -1, so -1 here means the database had no value.
        /// </summary>
        protected override void Translate(ref ScheduleTaskObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);
            obj.Name = rd.GetString(2);
            obj.TaskType = rd.GetInt16(3);
            if (!rd.IsDBNull(4))
            {
                obj.OrderNumber = rd.GetInt32(4);
            }
            else
            {
                obj.OrderNumber = -1;
            }
        }

        public Dictionary<int, ScheduleTaskObj>.ValueCollection Items
        {
            get { return mItemsColl.Values; }
        }
    }

    /// <summary>
    /// Cached schedule entry joined with its group type and its optional linked entity.
    /// </summary>
    public class ScheduleDataObj : BaseCacheObj
    {
        public int IdScheduleGroup;

        public ScheduleTypes ScheduleType;

        /// <summary>
        /// UTC time
        /// </summary>
        public DateTime StartHour;

        /// <summary>
        /// UTC time
        /// </summary>
        public DateTime StopHour;

        /// <summary>
        /// UTC time
        /// </summary>
        public DateTime StartDate;

        /// <summary>
        /// UTC time
        /// </summary>
        public DateTime StopDate;
        public bool IsActual;
        public int BreakTime;
        public int Recurrence;
        public int IdScheduleTask;
        public int IdScheduleEntity;
        public EntityTypes EntityType;
        public DayOfWeek? Day;

        /// <summary>
        /// Packs EntityType into the high 32 bits and the entity id into the low 32. Example: type
        /// 2, id 5 gives 0x0000000200000005 = 8589934597. The uint cast stops a negative id such as
        /// -1 from sign-extending over the type bits: type 2, id -1 gives 0x00000002FFFFFFFF.
        /// </summary>
        public long EntityLongId
        {
            get { return ((long)EntityType << 32) | (uint)IdScheduleEntity; }
        }

        /// <summary>
        /// ToLocalTime treats a DateTime whose Kind is Utc or Unspecified as UTC. SqlDataReader
        /// returns Unspecified, so the stored UTC hour is converted.
        /// </summary>
        public DateTime StartHourLoc
        {
            get { return StartHour.ToLocalTime(); }
        }

        public DateTime StopHourLoc
        {
            get { return StopHour.ToLocalTime(); }
        }

        /// <summary>
        /// You can get repeat type to represent value
        /// </summary>
        public TaskRepeatType RepeatType
        {
            // Plain cast of the stored number, so a null recurrence (read as 0) becomes whatever
            // TaskRepeatType value 0 is.
            get { return (TaskRepeatType)Recurrence; }
        }
    }

    /// <summary>
    /// Caches schedule entries. A LEFT JOIN to RelEntityScheduleData returns one row per linked
    /// entity, so an entry with several entities yields several rows with the same idSchedule.
    /// </summary>
    public class ScheduleDataCache : SqlLogCache<ScheduleDataObj>
    {
        /// <summary>
        /// Select query to load all ScheduleData from DB.
        /// </summary>
        private const string SelString = "SELECT a.idSchedule, null, a.idScheduleGroup, a.startHour, a.stopHour,        a.startDate, a.stopDate, a.breakTime, a.recurrence, a.idScheduleTask, a.dayOfWeek,        b.idScheduleEntity, b.entityType, c.scheduleType FROM ScheduleData a JOIN ScheduleGroups c ON a.idScheduleGroup = c.idScheduleGroup LEFT JOIN RelEntityScheduleData b ON a.idSchedule = b.idSchedule ";

        private const string RefString = "SELECT DISTINCT a.idSchedule, l.operation, a.idScheduleGroup, a.startHour, a.stopHour,        a.startDate, a.stopDate, a.breakTime, a.recurrence, a.idScheduleTask, a.dayOfWeek,        b.idScheduleEntity, b.entityType, c.scheduleType  FROM Logs l, ScheduleData a JOIN ScheduleGroups c ON a.idScheduleGroup = c.idScheduleGroup  LEFT JOIN RelEntityScheduleData b ON a.idSchedule = b.idSchedule  WHERE a.idSchedule = l.idRec   AND l.idTable = @cacheID  AND l.date >= @refTime  AND l.operation IN (1, 2) UNION SELECT l2.idRec, l2.operation, null, null, null, null, null, null, null, null, null, null, null, null   FROM Logs l2  WHERE l2.idTable = @cacheID   AND l2.date >= @refTime   AND l2.operation = 3";

        public ScheduleDataCache(SqlConnection connection)
            : base(40, connection, SelString, RefString)
        {
        }

        /// <summary>
        /// Fills defaults for nullable columns: 0 for break time and recurrence, -1 for task and
        /// entity ids, and null for the weekday.
        /// </summary>
        protected override void Translate(ref ScheduleDataObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);
            obj.IdScheduleGroup = rd.GetInt32(2);
            // The group's schedule type comes from column 13, the joined ScheduleGroups row.
            obj.ScheduleType = (ScheduleTypes)rd.GetInt16(13);
            obj.StartHour = rd.GetDateTime(3);
            obj.StopHour = rd.GetDateTime(4);
            obj.StartDate = rd.GetDateTime(5);
            // With no stop date, the entry is treated as still running. StopDate is set from
            // tomorrow's date at load time and IsActual marks the case. The value is fixed when
            // the row is read, so it only moves forward when the row is read again.
            if (rd.IsDBNull(6))
            {
                obj.StopDate = DateUtilities.GetStartOfDayUTC(DateTime.Now.AddDays(1));
                obj.IsActual = true;
            }
            else
            {
                obj.StopDate = rd.GetDateTime(6);
                obj.IsActual = false;
            }
            if (!rd.IsDBNull(7))
            {
                obj.BreakTime = rd.GetInt32(7);
            }
            else
            {
                obj.BreakTime = 0;
            }
            if (!rd.IsDBNull(8))
            {
                obj.Recurrence = rd.GetInt32(8);
            }
            else
            {
                obj.Recurrence = 0;
            }
            if (!rd.IsDBNull(9))
            {
                obj.IdScheduleTask = rd.GetInt32(9);
            }
            else
            {
                obj.IdScheduleTask = -1;
            }
            if (!rd.IsDBNull(10))
            {
                // The stored byte is cast straight to DayOfWeek, where .NET counts 0 as Sunday
                // through 6 as Saturday.
                obj.Day = (DayOfWeek)rd.GetByte(10);
            }
            else
            {
                obj.Day = null;
            }
            // Entity id and type are read together because both come from the same optional
            // RelEntityScheduleData row. With no row, the id is -1 and the type is 0.
            if (!rd.IsDBNull(11))
            {
                obj.IdScheduleEntity = rd.GetInt32(11);
                obj.EntityType = (EntityTypes)rd.GetInt16(12);
            }
            else
            {
                obj.IdScheduleEntity = -1;
                obj.EntityType = (EntityTypes)0;
            }
        }

        /// <summary>
        /// Live view of the cached schedule entries.
        /// </summary>
        public Dictionary<int, ScheduleDataObj>.ValueCollection Items
        {
            get { return mItemsColl.Values; }
        }
    }

    /// <summary>
    /// A class for storing device object.
    /// </summary>
    public class SensorDeviceCacheObj : BaseCacheObj
    {
        /// <summary>
        /// Device the sensor is attached to, from SensorDeviceR.
        /// </summary>
        public int IDDevice;

        /// <summary>
        /// Connection information as stored in connInfo, kept as text.
        /// </summary>
        public string ConnInfoXML;
    }

    /// <summary>
    /// A class for loading sensor devices.
    /// </summary>
    public class SensorDeviceCache : SqlLogCache<SensorDeviceCacheObj>
    {
        /// <summary>
        /// Select query to load all sensor devices from DB.
        /// </summary>
        private const string SelString = "SELECT a.idSensor, null, a.idDevice, a.connInfo FROM SensorDeviceR a ";

        /// <summary>
        /// Refresh query in the shared layout; operation 3 rows return only the sensor id and the
        /// operation.
        /// </summary>
        private const string RefString = "SELECT DISTINCT a.idSensor, l.operation, a.idDevice, a.connInfo  FROM Logs l, SensorDeviceR a  WHERE a.idSensor = l.idRec  AND l.idTable = @cacheID  AND l.date >= @refTime  AND l.operation IN (1, 2) UNION SELECT l2.idRec, l2.operation, null, null   FROM Logs l2  WHERE l2.idTable = @cacheID   AND l2.date >= @refTime   AND l2.operation = 3";

        /// <summary>
        /// Initialize cache.
        /// </summary>
        public SensorDeviceCache(SqlConnection connection)
            : base(19, connection, SelString, RefString)
        {
        }

        /// <summary>
        /// Get object from reader.
        /// </summary>
        /// <param name="obj">object reference</param>
        /// <param name="rd">reader</param>
        protected override void Translate(ref SensorDeviceCacheObj obj, SqlDataReader rd)
        {
            // The sensor id becomes the cache index, so each sensor holds one device link.
            obj.Index = rd.GetInt32(0);
            obj.IDDevice = rd.GetInt32(2);
            obj.ConnInfoXML = rd.GetString(3);
        }
    }

    /// <summary>
    /// A class for storing device object.
    /// </summary>
    public class DeviceCacheObj : BaseCacheObj
    {
        /// <summary>
        /// Serial number with trailing spaces removed by RTRIM in the query.
        /// </summary>
        public string SerialNr;
        public int GlobalTypeId;
        /// <summary>
        /// Derived from GlobalTypeId by a direct cast, so both always agree after Translate.
        /// </summary>
        public DeviceType Type;
        public bool IsArchived;
        /// <summary>
        /// -1 when no parameter row links the device to a measure object.
        /// </summary>
        public int IdMeasureObject;
        public bool IsActive;
        /// <summary>
        /// Empty string when the device has no DeviceInformation row.
        /// </summary>
        public string NetworkType;

        public override string ToString()
        {
            return string.Format("{0}", SerialNr);
        }

        /// <summary>
        /// Return true for online and virtual online devices.
        /// </summary>
        public bool IsOnline
        {
            // Any type other than these three counts as online, including types added to
            // DeviceType later.
            get { return Type != DeviceType.LogCom && Type !=  DeviceType.ComCtrl && Type !=  DeviceType.Ignored; }
        }
    }

    /// <summary>
    /// A class for loading devices.
    /// </summary>
    public class DeviceCache : SqlLogCache<DeviceCacheObj>
    {
        /// <summary>
        /// Select query to load all devices from DB.
        /// </summary>
        private const string SelString = "SELECT a.idDevice, null, RTRIM(a.serialNr), a.globalTypeId, a.archived, a.isActive, (SELECT TOP(1) b.idMeasureObject FROM Parameters b  LEFT JOIN SensorDeviceR c ON b.idSensor = c.idSensor  WHERE c.idDevice = a.idDevice), RTRIM(info.networkType) FROM Device a LEFT JOIN DeviceInformation info ON a.idDevice = info.id";

        /// <summary>
        /// The measure object comes from a correlated TOP(1) subquery: the first Parameters row
        /// whose sensor belongs to this device.
        /// </summary>
        private const string RefString = "SELECT DISTINCT a.idDevice, l.operation, RTRIM(a.serialNr), a.globalTypeId, a.archived, a.isActive, (SELECT TOP(1) b.idMeasureObject FROM Parameters b  LEFT JOIN SensorDeviceR c  ON b.idSensor = c.idSensor  WHERE c.idDevice = a.idDevice), RTRIM(di.NetworkType)  FROM Logs l, Device a LEFT JOIN DeviceInformation di ON a.idDevice = di.id  WHERE a.idDevice = l.idRec  AND l.idTable = @cacheID  AND l.date >= @refTime  AND l.operation IN (1, 2) UNION SELECT l2.idRec, l2.operation, null, null, null, null, null, null   FROM Logs l2  WHERE l2.idTable = @cacheID   AND l2.date >= @refTime   AND l2.operation = 3";

        /// <summary>
        /// Initialize cache.
        /// </summary>
        public DeviceCache(SqlConnection connection)
            : base(18, connection, SelString, RefString)
        {
        }

        /// <summary>
        /// Get object from reader.
        /// </summary>
        /// <param name="obj">object reference</param>
        /// <param name="rd">reader</param>
        protected override void Translate(ref DeviceCacheObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);
            obj.SerialNr = rd.GetString(2);
            obj.GlobalTypeId = rd.GetInt32(3);
            // Type is set right after GlobalTypeId so IsOnline works on freshly loaded objects.
            obj.Type = (DeviceType)obj.GlobalTypeId;
            // A null or 0 archived byte means not archived; any other byte means archived.
            obj.IsArchived = ((!rd.IsDBNull(4)) && (rd.GetByte(4) != 0));
            obj.IsActive = rd.GetBoolean(5);
            if (!rd.IsDBNull(6)) obj.IdMeasureObject = rd.GetInt32(6);
            else obj.IdMeasureObject = -1;
            if (!rd.IsDBNull(7)) obj.NetworkType = rd.GetString(7);
            else obj.NetworkType = "";
        }

        /// <summary>
        /// Live view of the cached devices.
        /// </summary>
        public Dictionary<int, DeviceCacheObj>.ValueCollection Items
        {
            get { return mItemsColl.Values; }
        }
    }

    /// <summary>
    /// Area tag that also serves as a tag list item: its text is Name and its value is the cache
    /// index.
    /// </summary>
    public class AreaTagsObj : BaseCacheObj, ITagListItem
    {
        public string Name;
        public int? Color;

        public override string ToString()
        {
            return Name;
        }

        public string TagName
        {
            get { return ToString(); }
        }

        public int TagValue
        {
            get { return Index; }
        }
    }

    /// <summary>
    /// A class for loading tags.
    /// </summary>
    public class AreaTagsCache : SqlLogCache<AreaTagsObj>
    {
        /// <summary>
        /// Select query to load all tags from DB.
        /// </summary>
        private const string SelString = "SELECT idAreaTag, null, RTRIM(name), color FROM AreaTags order by name ";

        /// <summary>
        /// Refresh query in the shared layout; unlike the full load it has no ORDER BY.
        /// </summary>
        private const string RefString = "SELECT DISTINCT t.idAreaTag, l.operation, RTRIM(t.name), t.color  FROM Logs l, AreaTags t WHERE t.idAreaTag = l.idRec  AND l.idTable = @cacheID  AND l.date >= @refTime  AND l.operation IN (1, 2) UNION SELECT l2.idRec, l2.operation, null, null   FROM Logs l2  WHERE l2.idTable = @cacheID   AND l2.date >= @refTime   AND l2.operation = 3";

        /// <summary>
        /// Initialize cache.
        /// </summary>
        public AreaTagsCache(SqlConnection connection)
            : base(48, connection, SelString, RefString)
        {
        }

        /// <summary>
        /// Get object from reader.
        /// </summary>
        /// <param name="obj">object reference</param>
        /// <param name="rd">reader</param>
        protected override void Translate(ref AreaTagsObj obj, SqlDataReader rd)
        {
            // A null color column becomes a null Color rather than 0.
            obj.Index = rd.GetInt32(0);
            obj.Name = rd.GetString(2);
            if (rd.IsDBNull(3)) obj.Color = null;
            else obj.Color = rd.GetInt32(3);
        }

        /// <summary>
        /// Live view of the cached tags.
        /// </summary>
        public Dictionary<int, AreaTagsObj>.ValueCollection Items
        {
            get { return mItemsColl.Values; }
        }
    }

    /// <summary>
    /// Area shape with its points and tag ids. Points and tags are not loaded by any cache here:
    /// GetPoints and GetTags fill them, or Deserialize restores them.
    /// </summary>
    public class AreaObj : BaseCacheObj
    {
        /// <summary>
        /// One vertex of an area; the constructor takes longitude before latitude.
        /// </summary>
        public class AreaPointObj
        {
            public int IdPoint;
            public double Longitude;
            public double Latitude;

            public AreaPointObj()
            {
            }
            public AreaPointObj(int id, double lon, double lat)
            {
                IdPoint = id;
                Longitude = lon;
                Latitude = lat;
            }
        }

        /// <summary>
        /// The area index is formatted into the text; Index is an int, so only digits are inserted.
        /// </summary>
        private const string cSELECT_POINTS_STMT = " SELECT idPoint, lon, lat FROM AreaPoints WHERE idArea = {0} order by idPoint ";
        private const string cSELECT_TAGS_STMT = " SELECT idAreaTag FROM RelTagsAreas WHERE idArea = {0} ";

        public string Name;
        public string Info;
        public short IdAreaType;
        public double Tolerance;
        /// <summary>
        /// Starts with room for 4 points before the list has to grow.
        /// </summary>
        public List<AreaPointObj> Points = new List<AreaPointObj>(4);
        public List<int> TagsList = new List<int>();
        /// <summary>
        /// Set only after GetTags finishes reading, so false means TagsList may be empty or only
        /// partly filled.
        /// </summary>
        public bool TagsLoaded;
        public byte? Archived;
        public int? AreaColor;

        /// <summary>
        /// True only for a stored value of exactly 1. Null, 0 and any other byte count as not
        /// archived.
        /// </summary>
        public bool IsArchived { get { return Archived.HasValue && Archived.Value == 1; } }

        public override string ToString()
        {
            return String.Format("{0}", Name);
        }

        /// <summary>
        /// Writes fields in a fixed order that Deserialize reads back step by step. Adding,
        /// removing or reordering a write here must be matched there. The color and each list are
        /// written as a flag or count followed by the values, and points are written latitude
        /// before longitude.
        /// </summary>
        public override void Serialize(System.IO.BinaryWriter wr)
        {
            wr.Write(Index);
            wr.Write(IdAreaType);
            wr.Write(Tolerance);
            wr.Write(Name);
            wr.Write(Info);
            // Archived is reduced to a bool, so a stored 2 is written as false and comes back as
            // 0.
            wr.Write(IsArchived);
            wr.Write(AreaColor.HasValue);
            if(AreaColor.HasValue) wr.Write(AreaColor.Value);
            wr.Write(Points.Count);
            foreach (AreaPointObj p in Points)
            {
                wr.Write(p.IdPoint);
                wr.Write(p.Latitude);
                wr.Write(p.Longitude);
            }
            wr.Write(TagsLoaded);
            wr.Write(TagsList.Count);
            foreach (int idTag in TagsList)
            {
                wr.Write(idTag);
            }
        }

        /// <summary>
        /// Reads the layout written by Serialize. It returns false on an index of 0 or below, a
        /// negative count, or a tag id of 0 or below. Fields read before the failing check stay
        /// overwritten.
        /// </summary>
        public override bool Deserialize(System.IO.BinaryReader br)
        {
            Index = br.ReadInt32();
            if (Index <= 0)
                return false;

            IdAreaType = br.ReadInt16();
            Tolerance = br.ReadDouble();
            Name = br.ReadString();
            Info = br.ReadString();
            // Restores Archived as 1 or 0 from the flag, so a null Archived comes back as 0.
            Archived = (byte)(br.ReadBoolean() == true ? 1 : 0);
            if(br.ReadBoolean()) AreaColor = br.ReadInt32();
            else AreaColor = null;
            int len = br.ReadInt32();
            if (len < 0)
                return false;
            // Points and TagsList are cleared before refilling, so repeated calls do not pile up
            // entries.
            Points.Clear();
            for (int i = 0; i < len; i++)
            {
                AreaPointObj p = new AreaPointObj();
                p.IdPoint = br.ReadInt32();
                p.Latitude = br.ReadDouble();
                p.Longitude = br.ReadDouble();
                Points.Add(p);
            }
            TagsLoaded = br.ReadBoolean();
            len = br.ReadInt32();
            if (len < 0)
                return false;
            TagsList.Clear();
            for (int j = 0; j < len; j++)
            {
                int id = br.ReadInt32();
                if (id <= 0)
                    return false;
                TagsList.Add(id);
            }
            return true;
        }

        /// <summary>
        /// Reads the area's points ordered by idPoint and appends them to Points. Errors are
        /// logged, not thrown, so callers must check Points to see whether anything loaded.
        /// </summary>
        public void GetPoints()
        {
            DBTools.SqlStmt stmt = null;
            SqlConnection conn = null;
            try
            {
                conn = AGS.SqlConn;
                stmt = new DBTools.SqlStmt(conn);

                stmt.InitQuery();
                // Columns are lon then lat, matching the constructor's (id, lon, lat) order.
                stmt.AppendFormat(cSELECT_POINTS_STMT, Index);
                stmt.PrepareQuery();
                stmt.Execute();
                while (stmt.Read())
                {
                    int id = stmt.GetInt32(0);
                    double lon = stmt.GetDouble(1);
                    double lat = stmt.GetDouble(2);
                    Points.Add(new AreaPointObj(id, lon, lat));
                }
                stmt.Close();
            }
            catch (SqlException ex)
            {
                if (stmt != null) stmt.Close();
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
            }
            catch (Exception ex)
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
            }
            finally
            {
                if (stmt != null) stmt.Close();
                // The connection taken from AGS.SqlConn is passed to AGS.SqlConnMgr.Unlock in
                // finally, so it is handed back on success and on every exception.
                AGS.SqlConnMgr.Unlock(conn);
            }
        }

        /// <summary>
        /// Appends the area's tag ids to TagsList and sets TagsLoaded when all rows are read.
        /// Failures are logged and leave TagsLoaded unchanged.
        /// </summary>
        public void GetTags()
        {
            DBTools.SqlStmt stmt = null;
            SqlConnection conn = null;
            try
            {
                conn = AGS.SqlConn;
                stmt = new DBTools.SqlStmt(conn);

                stmt.InitQuery();
                stmt.AppendFormat(cSELECT_TAGS_STMT, Index);
                stmt.PrepareQuery();
                stmt.Execute();
                while (stmt.Read())
                {
                    int id = stmt.GetInt32(0);
                    TagsList.Add(id);
                }
                stmt.Close();
                TagsLoaded = true;
            }
            catch (SqlException ex)
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
            }
            catch (Exception ex)
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
            }
            finally
            {
                if (stmt != null) stmt.Close();
                AGS.SqlConnMgr.Unlock(conn);
            }
        }

        /// <summary>
        /// Returns null with no points. For area type 3, a single point, it returns the stored
        /// first point itself, so changes to the result change Points[0]. Otherwise it returns a
        /// new point with id 0 at the middle of the bounding box.
        /// </summary>
        public AreaPointObj GetCenterPoint()
        {
            if (Points.Count == 0)
                return null;

            if (IdAreaType == 3)  // point
                return Points[0];

            double latMin = double.MaxValue;
            double latMax = double.MinValue;
            double lonMin = double.MaxValue;
            double lonMax = double.MinValue;

            foreach (AreaPointObj p in Points)
            {
                if (p.Latitude > latMax)
                    latMax = p.Latitude;
                if (p.Latitude < latMin)
                    latMin = p.Latitude;
                if (p.Longitude > lonMax)
                    lonMax = p.Longitude;
                if (p.Longitude < lonMin)
                    lonMin = p.Longitude;
            }
            // Example: points at (lon 10, lat 50) and (lon 14, lat 54) give 10 + 4/2 = 12 and 50 +
            // 4/2 = 52, so the center is (12, 52). Only the extremes count, so extra points inside
            // the box do not move it.
            return new AreaPointObj(0, (lonMin + ((lonMax - lonMin) / 2.0)), (latMin + ((latMax - latMin) / 2.0)));
        }
    }
}
