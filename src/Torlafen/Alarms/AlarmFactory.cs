/*
 * Builds alarm objects from a numeric alarm type and its type group. The analog, binary and
 * complex groups each map to one class that receives the type id. The standard group casts the id
 * to EStandardAlarms and picks either a specialised StandardAlarm subclass or a plain
 * StandardAlarm. The copying overload makes a new instance of the source's type and group and then
 * copies the source's state into it.
 */
using Torlafen.DataTypes;

namespace Torlafen.Alarms
{
	/// <summary>
	/// Description of AlarmFactory.
	/// </summary>
	public static class AlarmFactory
	{
		/// <summary>
		/// res keeps its initial null for any EStandardAlarms value not listed, so such values
		/// return null. Ids routed to the plain StandardAlarm pass the enum value to its
		/// constructor, while the subclasses are built without arguments.
		/// </summary>
		private static Alarms CreateAlarm(EStandardAlarms alarm)
		{
			StandardAlarm res = null;

			switch(alarm) {
				case EStandardAlarms.ABarDriveAlarm:
					res = new StdAlarmFromSchedule();
					break;
				case EStandardAlarms.ABarakDriveAlarm:
					res = new StandardAlarm(alarm);
					break;
				case EStandardAlarms.ASpeedAlarm:
				case EStandardAlarms.IGNITION_ON:
				case EStandardAlarms.IGNITION_OFF:
				case EStandardAlarms.DRIVE_START:
				case EStandardAlarms.DRIVE_STOP:
				case EStandardAlarms.DEVICE_RESTART:
					res = new StandardAlarm(alarm);
					break;
				case EStandardAlarms.ASpeedMaxAlarm:
					res = new StdAlarmHighSpeed();
					break;
				case EStandardAlarms.AStartUnauthorized:
					res = new StdAlarmIllegalStart();
					break;
				case EStandardAlarms.ALeaveRefillRegion:
					res = new StandardAlarm(alarm);
					break;
				case EStandardAlarms.ALongIdleTime:
					res = new StdAlarmTimeoutIdle();
					break;
				case EStandardAlarms.ALongDrive:
					res = new StdAlarmTooLongDrive();
					break;
				case EStandardAlarms.AOpuszczenieRejonuZW:
					res = new StdAlarmLeaveArea();
					break;
				case EStandardAlarms.AOwTowDistance:
					res = new StdAlarmDistance();
					break;
				case EStandardAlarms.AWjazdNaRejonZW: 
					res = new StdAlarmEnterArea(); 
					break;
				case EStandardAlarms.AOffDevice:  //odlaczenie urzadzenia
					res = new StdAlarmOffDevice();
					break;
				case EStandardAlarms.AAutoTowing:  // holowanie
					res = new StdAlarmAutoTowing();
					break;
				case EStandardAlarms.ACrash:		// kolizja
					res = new StdAlarmCrash();
					break;
				case EStandardAlarms.ALowBattery:	// niski poziom baterii
					res = new StdAlarmLowBattery();
					break;
				case EStandardAlarms.ANoWorkerRFID:	// pracownik bez RFID
					res = new StdAlarmNoWorkerRFID();
					break;
				case EStandardAlarms.AGPSSignalLost: //utrata sygnalu GPS
					res = new StdAlarmGPSSignalLost();
					break;
				case EStandardAlarms.AWorkTime:	// max czas pracy
					res = new StdAlarmWorkTime();
					break;
				case EStandardAlarms.AFuelTheftOnStop:	// kradziez paliwa
					res = new StdAlarmFuelTheftOnStop();
					break;
				case EStandardAlarms.AByTime:	// zdefiniowany czas
					res = new StdAlarmByTime();
					break;
				case EStandardAlarms.ARFID:	// znacznik RFID
					res = new StdAlarmRFID();
					break;
				case EStandardAlarms.ASpeedOverLimit: // przekroczenie predkosci
					res = new StdAlarmSpeedOverLimit();
					break;
				case EStandardAlarms.ARegionChange: // pobyt w rejonie
					res = new StdAlarmRegionChange();
					break;
				case EStandardAlarms.AUnidentifiedRFID: // nieznany RFID
					res = new StdUnidentifiedRFID();
					break;
				case EStandardAlarms.ARefuel: // tankowanie
					res = new StdRefuel();
					break;
				case EStandardAlarms.AETollNotWork: // e-TOLL nie dziala
					res = new ETollNotWork();
					break;
			}

			return res;			
		}

		/// <summary>
		/// An unlisted type group also yields null. Example: ETypeGroup.Analog gives new
		/// AnalogAlarm(alarmType) whatever the id, while ETypeGroup.Standard sends the id through
		/// the private switch above.
		/// </summary>
		public static Alarms CreateAlarm(int alarmType, ETypeGroup typeGroup)
		{
			Alarms res = null;
			
			switch(typeGroup) 
			{
				case ETypeGroup.Analog:
					res = new AnalogAlarm(alarmType);
					break;
				case ETypeGroup.Binary:
					res = new BinaryAlarm(alarmType);
					break;
				case ETypeGroup.Complex:
					res = new ComplexAlarm(alarmType);
					break;
				case ETypeGroup.Standard:
					res = CreateAlarm((EStandardAlarms)alarmType);
					break;
			}
			return res;
		}
		/// <summary>
		/// When CreateAlarm returns null for src's type and group, the Copy call throws
		/// NullReferenceException, and a null src throws before that.
		/// </summary>
		public static Alarms CreateAlarm(Alarms src)
		{
			Alarms res = CreateAlarm(src.IdAlarmType, src.TypeGroup);

			res.Copy(src);
			return res;
		}
	}
}
