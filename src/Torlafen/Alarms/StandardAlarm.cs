/*
 * Base for standard alarms, each identified by an EStandardAlarms value used as the numeric alarm
 * type. It sets the Standard type group and gives no time options text for six alarm kinds.
 */
using Torlafen.DataTypes;
using Torlafen.LangTools;

namespace Torlafen.Alarms
{
    public class StandardAlarm : Alarms
    {
        public StandardAlarm(EStandardAlarms alarm)
            : base((int)alarm)
        {
            TypeGroup = ETypeGroup.Standard;
        }
        public override string TimeOptionsToString()
        {
            // The stored numeric type is cast back to EStandardAlarms; values not listed fall
            // through to the base text.
            EStandardAlarms alarm = (EStandardAlarms)base.IdAlarmType;
            switch (alarm)
            {
                case EStandardAlarms.Sos:
                case EStandardAlarms.EnergyOff:
                case EStandardAlarms.RestartByWatchdog:
                case EStandardAlarms.CommonBreakInArea:
                case EStandardAlarms.CommonEnter:
                case EStandardAlarms.CommonExit:
                    return "";
                default:
                    return base.TimeOptionsToString();
            }
        }
    }
}
