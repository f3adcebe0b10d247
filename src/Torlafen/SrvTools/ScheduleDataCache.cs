/*
 * Maps SQL rows of schedule entries into ScheduleDataObj records and caches them by integer index.
 * Translate turns NULL columns into fixed defaults. The record's computed properties then derive a
 * combined entity key, local-time hours and a repeat type from the stored fields.
 */
using System;
using System.Collections.Generic;
using FentaTo;
using Torlafen.CliSrvComm;
using System.Data;
using System.Data.SqlClient;
using Torlafen.DataTypes;

namespace Torlafen.SrvTools
{
    public class ScheduleDataObj : BaseCacheObj
    {        
        public Int32 IdScheduleGroup;
        public Int32 IdScheduleTask;
        public Int32 IdScheduleEntity;
        public EntityTypes EntityType;
        public ScheduleTypes ScheduleType;
        public DateTime StartHour;
        public DateTime StopHour;
        public DateTime StartDate;
        public DateTime? StopDate;
        public bool IsActual;
        public Int32 BreakTime;
        public Int32 Recurrence;
        public DayOfWeek? Day = null;

        public Int64 EntityLongId 
        { 
            get
            {
                // EntityType fills the high 32 bits and the id the low 32, and the uint cast stops
                // a negative id from sign-extending over the type bits. Example: type value 2 and
                // id 5 give 2 × 2^32 + 5 = 8589934597, while type 0 and id -1 give 4294967295.
                return ((Int64)EntityType << 32) | (uint)IdScheduleEntity;
            }
        }

        /// <summary>
        /// DateTime.ToLocalTime treats any value whose Kind is Utc or Unspecified as UTC before
        /// converting it.
        /// </summary>
        public DateTime StartHourLoc { get { return StartHour.ToLocalTime(); } }
        public DateTime StopHourLoc { get { return StopHour.ToLocalTime(); } }

        public TaskRepeatType RepeatType { get { return (TaskRepeatType)Recurrence; } }

    }

    public class ScheduleDataCache : SqlLogCache<ScheduleDataObj>
    {

        public ScheduleDataCache(SqlConnection connection, string selStr, string refStr)
            : base((byte)SrvDefines.ClientLogTypes.ScheduleTasks, connection, selStr, refStr)
        {
        }

        protected override void Translate(ref ScheduleDataObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);
            obj.IdScheduleGroup = rd.GetInt32(2);
            // Column 13 is read out of order here, and column 1 is not read at all.
            obj.ScheduleType = (ScheduleTypes)rd.GetInt16(13);
            obj.StartHour = rd.GetDateTime(3);
            obj.StopHour = rd.GetDateTime(4);
            obj.StartDate = rd.GetDateTime(5);
            if (rd.IsDBNull(6))
            {
                obj.StopDate = null;
                // An open-ended schedule, with a NULL stop date, is actual; any stored stop date,
                // past or future, marks it not actual.
                obj.IsActual = true;
            }
            else
            {
                obj.StopDate = rd.GetDateTime(6);
                obj.IsActual = false;
            }
            if (!rd.IsDBNull(7))
                obj.BreakTime = rd.GetInt32(7);
            else
                obj.BreakTime = 0;

            if (!rd.IsDBNull(8))
                obj.Recurrence = rd.GetInt32(8);
            else
                obj.Recurrence = 0;

            if (!rd.IsDBNull(9))
                obj.IdScheduleTask = rd.GetInt32(9);
            else
                obj.IdScheduleTask = -1;

            // The byte maps straight onto DayOfWeek, where 0 is Sunday and 6 is Saturday, so a
            // stored 1 gives Monday.
            if (!rd.IsDBNull(10))
                obj.Day = (DayOfWeek)rd.GetByte(10);
            else
                obj.Day = null;

            // The entity type in column 12 is read only when column 11 holds an id. Otherwise both
            // take the sentinels -1 and Undefined.
            if (!rd.IsDBNull(11))
            {
                obj.IdScheduleEntity = rd.GetInt32(11);
                obj.EntityType = (EntityTypes)rd.GetInt16(12);
            }
            else
            {
                obj.IdScheduleEntity = -1;
                obj.EntityType = EntityTypes.Undefined;
            }
            
        }

        public Dictionary<Int32, ScheduleDataObj>.ValueCollection Items
        {
            get { return mItemsColl.Values; }
        }

    }
}
