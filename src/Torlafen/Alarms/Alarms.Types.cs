using System;
using System.Collections.Generic;


using Torlafen.Kernel;
using Torlafen.Alarms.Canvas;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using FentaTo;

namespace Torlafen.Alarms
{
    public enum EAnalogValueControl { Max, Min, Both };
    public enum EAlarmParamType { Int, Real, Bit, Time, Xml, Text };
    public enum EEventLogic { Conjunction, Alternative };
    
    /// <summary>
    /// Option panel contract. ReadAlarmOptions returns false when input is rejected.
    /// </summary>
    interface IAlarmOptions
    {
        void SetObjects(List<AlarmObject> objs);
        void SetAlarmOptions(Alarms alarm);
        bool ReadAlarmOptions(Alarms alarm);
    }

    public enum AlarmFinderKeyType { All, Alarm, Vehicle, Person }
    public enum ERegisteredForms : ushort { FAlarms = 9001, FAlarmsUnit, FTaskEvents, RasPoForm, RastPoForm, RAZ_PO, RaztPoForm }

    /// <summary>
    /// Power-of-two values combine, e.g. NewTasks | InProgress = 3.
    /// </summary>
    [Flags]
    public enum TaskFilter : byte { NewTasks = 1, InProgress = 2, Completed = 4, Closed = Completed }

    /// <summary>Tags of the close-task wizard's pages.</summary>
    public enum ETaskCtrl { CommonData, CloseTask }

    /// <summary>
    /// Alarm types raised by the server that the RAST_PO report leaves out of its list
    /// (idAlarmType; numbered after the standard alarms, as no row or cast shows their numbers).
    /// </summary>
    public enum AlarmTypes
    {
        At_Depo = 100, At_Last_Place_To_Bed, Crew_Not_Exist, Crew_Way_List_Problem, IMEI_Incorrect, IMEI_Not_Exist,
        KD_And_HM_Too_Far_From_Last_Waypoint, Lack_Of_Transmission_To_Director_For_Longer_Than_Hour,
        Lack_Of_Transmission_To_Director_For_Longer_Than_Two_Cycles
    }
}
