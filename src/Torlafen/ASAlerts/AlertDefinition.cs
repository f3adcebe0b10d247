/*
 * Turns incoming alert messages into alerts for one measured object and one configured alarm type.
 * CreateAlert sends each message to the ProcessMsg overload for its message type. Each overload
 * first drops messages that do not match mIdAlarmType, then asks the shared AlertParams instance
 * whether its condition is met. Measure-parameter and devices-off alarms are stateful: an alert is
 * opened in mActAlert, and a later message that fails the check closes and returns it. The other
 * types yield a one-shot alert on each passing check. Recipients, limits, schedule shifts and the
 * duplicate guard mLastAlert are set on this object before or between calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Torlafen.DataTypes;

namespace Torlafen.ASAlerts
{
    /// <summary>
    /// Holds per-definition state (the open alert and the last start time), so one instance should
    /// be fed the messages of a single measured object in time order.
    /// </summary>
    class AlertDefinition
    {

        ///<summary>
        /// Konstruktor
        ///</summary>
        public AlertDefinition(MeasureObject mo, int idAlertType, AlertParams aParams)
        {
            // The alarm type is fixed here, with no setter. It picks the ProcessMsg branch and the
            // casts of mParams, so aParams must be the AlertParams subclass that matches
            // idAlertType, or those casts throw.
            mMO = mo;
            mIdAlarmType = idAlertType;
            mParams = aParams;
        }

        /// <summary>
        /// Tworzy alarm na podstawie komunikatu
        /// </summary>
        /// <param name="msg">Komunikat, który może spowodować wystąpienie alarmu</param>
        /// <returns>Obiekt alarmu lub null jeśli alarm nie został wykryty</returns>
        public Alert CreateAlert(AlertMessage msg)
        {
            // Each case casts msg to the concrete message class, so a message whose Type does not
            // match its runtime class throws InvalidCastException here.
            Alert alert = null;
            switch (msg.Type)
            {
                case AlertMessageTypes.MOParams: alert = ProcessMsg((MeasureParamsMessage)msg); break;
                case AlertMessageTypes.FuelChange: alert = ProcessMsg((FuelMessage)msg); break;
                case AlertMessageTypes.RouteEnd: alert = ProcessMsg((RouteEndMessage)msg); break;
                case AlertMessageTypes.Time: alert = ProcessMsg((TimeMessage)msg); break;
                case AlertMessageTypes.FuelUsage: alert = ProcessMsg((FuelUsageMessage)msg); break;
                case AlertMessageTypes.DistanceCounter: alert = ProcessMsg((DistanceCounterMessage)msg); break;
                case AlertMessageTypes.WorkTime: alert = ProcessMsg((WorkTimeMessage)msg); break;
                case AlertMessageTypes.OffDevices: alert = ProcessMsg((OffDevicesMessage)msg); break;
                default: 
                    return null;
            }
            if (alert != null)
            {
                // Duplicate guard: a new alert whose Start is not later than the last accepted
                // start is dropped. For example, with last 10:00, a new alert at 10:00 is dropped
                // and one at 10:05 is returned. Alerts in any other state, such as closing End
                // alerts, always pass.
                if (mLastAlert != null && alert.Start <= mLastAlert.Value && alert.State == AlertFlag.New)
                    return null;
                else
                {
                    // A closing alert keeps its original Start, so this write leaves the guard
                    // value where it is.
                    mLastAlert = alert.Start;
                    return alert;
                }
            }

            return null;
        }

        private Alert ProcessMsg(MeasureParamsMessage msg)
        {
            // The measure-parameter path serves every alarm type except those with their own
            // message types, which would otherwise also be checked against parameter messages.
            if (mIdAlarmType == (byte)EStandardAlarms.ExcessFuelConsuption ||
                mIdAlarmType == (byte)EStandardAlarms.Time ||
                mIdAlarmType == (byte)EStandardAlarms.RouteEnd ||
                mIdAlarmType == (byte)EStandardAlarms.FuelChange ||
                mIdAlarmType == (byte)EStandardAlarms.DistanceCounter ||
                mIdAlarmType == (byte)EStandardAlarms.DevicesOff ||
                mIdAlarmType == (byte)EStandardAlarms.WorkTimeCounter)
                return null;

            // Check is expected to fill AlertStart, StartLocation and Values when it returns true;
            // AlertStart.Value throws if it is left null.
            if (mParams.Check(msg) == true)
            {
                // While an alert is already open, further passing checks return null, so the alarm
                // is reported once per episode rather than once per message.
                if (mActAlert == null)
                {
                    mActAlert = new Alert();
                    mActAlert.IdAlarmDef = mIdAlarmDef;
                    mActAlert.Name = mName;
                    mActAlert.Start = mParams.AlertStart.Value;
                    mActAlert.StartLocation = mParams.StartLocation;
                    // The alert keeps its own list of the measured values that triggered it; the
                    // list is copied from mParams at opening time.
                    mActAlert.Params.AddRange(mParams.Values);
                    mActAlert.Details = GetDetails(mParams);
                    mActAlert.SMSDetails = GetSMSDetails(mParams);
                    AddRecipients(mActAlert.EmailRecipients, mActAlert.PhoneRecipients);
                    return mActAlert;
                }
                else return null;
            }
            else
            {
                // The first message that fails the check closes the open alert. Check must then
                // have set AlertStop, and Reset clears the parameter state so the next episode
                // starts fresh.
                if (mActAlert != null)
                {
                    mActAlert.Stop = mParams.AlertStop.Value;
                    mActAlert.StopLocation = mParams.StopLocation;
                    mActAlert.State = AlertFlag.End;
                    mParams.Reset();

                    // mActAlert is cleared before returning, so the next passing check opens a new
                    // Alert object rather than reusing the closed one.
                    Alert tmp = mActAlert;
                    mActAlert = null;
                    return tmp;
                }
                return null;
            }
        }

        private Alert ProcessMsg(FuelMessage msg)
        {
            // Fuel-change alerts are one-shot: every passing check overwrites mActAlert with a new
            // alert and nothing ever closes it.
            if (mIdAlarmType != (byte)EStandardAlarms.FuelChange) return null;
            if (mParams.Check(msg) == true)
            {
                mActAlert = new Alert();
                mActAlert.IdAlarmDef = mIdAlarmDef;
                mActAlert.Name = mName;
                mActAlert.Start = mParams.AlertStart.Value;
                mActAlert.StartLocation = mParams.StartLocation;
                // The message value is printed negated, so a drop reported as -12.34 shows as 12.3
                // l in the details and 12 l in the SMS text.
                mActAlert.Details = string.Format("Wartość ubytku: {0:F1} l\r\n", -msg.Data.Value);
                mActAlert.SMSDetails = string.Format("Ubytek {0:F0} l", -msg.Data.Value);
                AddRecipients(mActAlert.EmailRecipients, mActAlert.PhoneRecipients);
                return mActAlert;

            }
            else return null;
        }
        
        private Alert ProcessMsg(RouteEndMessage msg)
        {
            if (mIdAlarmType != (byte)EStandardAlarms.RouteEnd) return null;
            if (mParams.Check(msg) == true)
            {
                mActAlert = new Alert();
                mActAlert.IdAlarmDef = mIdAlarmDef;
                mActAlert.Name = mName;
                mActAlert.Start = mParams.AlertStart.Value;
                int perc = 0;
                // Integer percentage of visited route points: 7 of 10 gives 70, and 2 of 3
                // truncates to 66. With zero route points, perc stays 0 instead of dividing by
                // zero.
                if (msg.Data.RoutePoints > 0) perc = (int)(msg.Data.PointsVisited * 100 / msg.Data.RoutePoints);
                mActAlert.Details = string.Format("Trasówka: {0}\r\nOdwiedzonych {1} z {2} ({3}%)",
                    msg.Data.RouteName, msg.Data.PointsVisited, msg.Data.RoutePoints, perc);
                AddRecipients(mActAlert.EmailRecipients, mActAlert.PhoneRecipients);
                return mActAlert;
            }
            else return null;
        }
        
        private Alert ProcessMsg(TimeMessage msg)
        {
            if (mIdAlarmType != (byte)EStandardAlarms.Time) return null;
            if (mParams.Check(msg) == true)
            {
                mActAlert = new Alert();
                mActAlert.IdAlarmDef = mIdAlarmDef;
                mActAlert.Name = mName;
                mActAlert.Start = mParams.AlertStart.Value;
                // Time alarms assume mParams is a FromSheduleParams with a task set, and only the
                // task name goes into the details.
                mActAlert.Details = string.Format("Zadanie: {0}", ((FromSheduleParams)mParams).Task.Name);
                AddRecipients(mActAlert.EmailRecipients, mActAlert.PhoneRecipients);
                return mActAlert;

            }
            else return null;
        }
        
        private Alert ProcessMsg(FuelUsageMessage msg)
        {
            // Excess-fuel alarms report the measured usage against the limit that RefreshData
            // copies from the measured object.
            if (mIdAlarmType != (byte)EStandardAlarms.ExcessFuelConsuption) return null;
            if (mParams.Check(msg) == true)
            {
                mActAlert = new Alert();
                mActAlert.IdAlarmDef = mIdAlarmDef;
                mActAlert.Name = mName;
                mActAlert.Start = mParams.AlertStart.Value;
                ExcessFuelParams msgParams = (ExcessFuelParams)mParams;
                // Any calculation type other than l100km is labelled as litres per engine hour.
                string calcName = msgParams.CalcType == EFuelCalc.l100km ? "l/100 km" : "l/mh";
                mActAlert.Details = string.Format("Zużycie paliwa: {0:F1} {2} Limit : {1:F1} {2}", msgParams.Excess, msgParams.Limit, calcName);
                AddRecipients(mActAlert.EmailRecipients, mActAlert.PhoneRecipients);
                return mActAlert;

            }
            else return null;
        }

        private Alert ProcessMsg(DistanceCounterMessage msg)
        {
            if (mIdAlarmType != (byte)EStandardAlarms.DistanceCounter) return null;
            if (mParams.Check(msg) == true)
            {
                mActAlert = new Alert();
                mActAlert.IdAlarmDef = mIdAlarmDef;
                mActAlert.Name = mName;
                mActAlert.Start = mParams.AlertStart.Value;
                mActAlert.StartLocation = mParams.StartLocation;
                // Values are copied only when present, so an alert can carry an empty Params list.
                if (mParams.Values.Count > 0) mActAlert.Params.AddRange(mParams.Values);
                var msgParams = (DistanceParams)mParams;
                mActAlert.Details = string.Format("Typ: {0}\r\nDystans: {1}", msgParams.Description, msgParams.LastAlert);
                mActAlert.SMSDetails = msgParams.Description;
                // Reset runs right after a passing check, so the counter parameters start a new
                // interval before the next message.
                mParams.Reset();
                AddRecipients(mActAlert.EmailRecipients, mActAlert.PhoneRecipients);
                return mActAlert;
            }
            else return null;
        }

        private Alert ProcessMsg(WorkTimeMessage msg)
        {
            // Same pattern as the distance counter, except that the details report engine hours
            // instead of distance.
            if (mIdAlarmType != (byte)EStandardAlarms.WorkTimeCounter) return null;
            if (mParams.Check(msg) == true)
            {
                mActAlert = new Alert();
                mActAlert.IdAlarmDef = mIdAlarmDef;
                mActAlert.Name = mName;
                mActAlert.Start = mParams.AlertStart.Value;
                mActAlert.StartLocation = mParams.StartLocation;
                if (mParams.Values.Count > 0) mActAlert.Params.AddRange(mParams.Values);
                var msgParams = (WorkTimeParams)mParams;
                mActAlert.Details = string.Format("Typ: {0}\r\nIlość mh: {1}", msgParams.Description, msgParams.LastAlert);
                mActAlert.SMSDetails = msgParams.Description;
                mParams.Reset();
                AddRecipients(mActAlert.EmailRecipients, mActAlert.PhoneRecipients);
                return mActAlert;
            }
            else return null;
        }

        /// <summary>
        /// Alert dla grupy urządzeń
        /// </summary>
        private Alert ProcessMsg(OffDevicesMessage msg)
        {
            // Reads the alarm type through the property, which returns the same field that the
            // other overloads use.
            if (IdAlarmType != (byte)EStandardAlarms.DevicesOff) return null;
            if (mParams.Check(msg) == true)
            {
                // Like the measure-parameter path, this opens an alert once and closes it when the
                // check fails, but it records no locations or values.
                if (mActAlert == null)
                {
                    mActAlert = new Alert();
                    mActAlert.IdAlarmDef = mIdAlarmDef;
                    mActAlert.Name = mName;
                    mActAlert.Start = mParams.AlertStart.Value;
                    // Passing null is harmless here because the DevicesOff branch of GetDetails
                    // reads only mMO and never touches its argument.
                    mActAlert.Details = GetDetails(null);
                    AddRecipients(mActAlert.EmailRecipients, mActAlert.PhoneRecipients);
                    return mActAlert;
                }
                else return null;
            }
            else
            {
                if (mActAlert != null)
                {
                    mActAlert.Stop = mParams.AlertStop.Value;
                    mActAlert.State = AlertFlag.End;
                    mParams.Reset();

                    Alert tmp = mActAlert;
                    mActAlert = null;
                    return tmp;
                }
                return null;
            }
        }

        private string GetDetails(AlertParams aParam)
        {
            // Builds the e-mail body text from the alarm type. Each branch casts aParam to the
            // subclass for that type, and types without a branch get an empty string.
            switch ((EStandardAlarms)mIdAlarmType)
            {
                case EStandardAlarms.HighSpeed:
                    var msgParams1 = (HighSpeedParams)aParam;
                    // With exactly one recorded value, the measured speed is shown with two
                    // decimals (87.456 shows as 87.46) next to the limit. Otherwise only the
                    // permitted speed is shown.
                    if (aParam.Values.Count == 1)
                        return string.Format("Prędkość pojazdu: {0:F2} Limit: {1}\r\n",
                            mParams.Values[0].Value, msgParams1.SpeedLevel);
                    else
                        return string.Format("Dozwolona maksymalna prędkość: {0}\r\n", msgParams1.SpeedLevel);
                case EStandardAlarms.LeaveArea:
                    var msgParams2 = (LeaveAreaParams)aParam;
                    return string.Format("Obszar: {0}\r\n", msgParams2.AreaName);
                case EStandardAlarms.EnterArea:
                    var msgParams3 = (EnterAreaParams)aParam;
                    return string.Format("Obszar: {0}\r\n", msgParams3.AreaName);
                // The text is fixed apart from the device number of the measured object supplied
                // in the constructor.
                case EStandardAlarms.DevicesOff: //ID - 12
                    StringBuilder msg = new StringBuilder();
                    msg.AppendFormat("Numer urządzenia: {0}\r\n", mMO.DeviceNo);
                    msg.Append("\r\n");
                    msg.Append("Jeżeli w/w nieprawidłowości są Państwa świadomym działaniem (np: pojazd jest w naprawie, znajduje się w garażu, lub jest nieużywany od dłuższego czasu), proszę o informację.\r\n");
                    msg.Append("\r\n");
                    msg.Append("W przeciwnym wypadku proszę o przesłanie na adres serwis@service.example lub fax na numer (000) 000 00 00 wew 11 zlecenia serwisowego, w celu usunięcia usterki.\r\n");
                    msg.Append("\r\n");
                    msg.Append("W zleceniu proszę podać dane kontaktowe osoby (kierowcy), z którą należy uzgodnić termin i miejsce przeprowadzenia serwisu.\r\n");
                    msg.Append("\r\n");

                    return msg.ToString();
                case EStandardAlarms.DistanceCounter:
                    return "";
                default: return "";

            }
        }

        /// <summary>
        /// Short SMS form of the details; it returns null where GetDetails returns an empty string,
        /// so callers must allow a null SMSDetails.
        /// </summary>
        private string GetSMSDetails(AlertParams aParam)
        {
            switch ((EStandardAlarms)mIdAlarmType)
            {
                case EStandardAlarms.HighSpeed:
                    var msgParams1 = (HighSpeedParams)aParam;
                    if (aParam.Values.Count == 1)
                        return string.Format("{0:F2} km/h", mParams.Values[0].Value);
                    else
                        return null;
                case EStandardAlarms.LeaveArea:
                    var msgParams2 = (LeaveAreaParams)aParam;
                    return msgParams2.AreaName;
                case EStandardAlarms.EnterArea:
                    var msgParams3 = (EnterAreaParams)aParam;
                    return msgParams3.AreaName;
                case EStandardAlarms.DistanceCounter:
                    return null;
                default: return null;
            }
        }

        /// <summary>
        /// Fills the alert's lists from mRecipients. Recipients are added in list order and
        /// duplicates are not removed.
        /// </summary>
        private void AddRecipients(List<string> mails, List<string> phones)
        {
            foreach (AlertRecipient rec in mRecipients)
            {
                // MsgType is treated as bit flags: a recipient with both the e-mail and the phone
                // bit goes into both lists, and an empty address is skipped even when its flag is
                // set.
                if (((int)rec.MsgType & (int)ERecipientMsgType.Email) == (int)ERecipientMsgType.Email && !string.IsNullOrEmpty(rec.Email))
                    mails.Add(rec.Email);
                if (((int)rec.MsgType & (int)ERecipientMsgType.Phone) == (int)ERecipientMsgType.Phone && !string.IsNullOrEmpty(rec.Phone))
                    phones.Add(rec.Phone);
            }
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Ustawia parametry dla Alarmu
        /// </summary>
        public void SetParams(string par)
        {
            // The parameter string is parsed by the AlertParams subclass, so its format depends on
            // the alarm type.
            mParams.SetParams(par);
        }
        /// <summary>
        /// Ustawia liste zmian dla parametrów alarmu
        /// </summary>
        public void SetShifts(List<Torlafen.SrvTools.ScheduleDataObj> list)
        {
            // Work shifts are forwarded unchanged to the parameters and can limit when the check
            // may pass.
            mParams.SetShifts(list);
        }

        public void RefreshData(MeasureObject mo)
        {
            // Copies the current limits from the measured object into the typed parameters. It
            // should run after the object changes, because the checks and the detail texts read
            // these copies.
            switch ((EStandardAlarms)mIdAlarmType)
            {
                case EStandardAlarms.HighSpeed: 
                    var msgParams1 = (HighSpeedParams)mParams;
                    msgParams1.SpeedLevel = mo.MaxSpeed;
                    break;
                case EStandardAlarms.TimeOutIdle: 
                    var msgParams2 = (TimeOutIdleParams)mParams;
                    msgParams2.IdleEngineSpeed = mo.IdleEngineSpeed;
                    break;
                case EStandardAlarms.ExcessFuelConsuption: 
                    var msgParams3 = (ExcessFuelParams)mParams;
                    msgParams3.Limit = mo.ExcessLimit;
                    msgParams3.CalcType = mo.CalcType;
                    break;
                default: break;
            }
        }
        //----------------------------------------------------------------------
        #region Wlasciwosci

        int mIdAlarmDef = 0;
        public int IdAlarmDef
        {
            get { return mIdAlarmDef; }
            set { mIdAlarmDef = value; }
        }

        /// <summary>
        /// Read-only after construction; the value is compared with the byte values of
        /// EStandardAlarms and cast to that enum.
        /// </summary>
        int mIdAlarmType = 0;
        public int IdAlarmType
        {
            get { return mIdAlarmType; }
        }

        /// <summary>
        /// Stored for callers only; no method of this class reads it.
        /// </summary>
        ETypeGroup mIdGroup = ETypeGroup.NONE;
        public ETypeGroup IdGroup
        {
            get { return mIdGroup; }
            set { mIdGroup = value; }
        }

        string mName = "";
        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        /// <summary>
        /// Shared by every ProcessMsg overload; Check, Reset and the start and stop fields keep the
        /// per-episode state between messages.
        /// </summary>
        AlertParams mParams = null;
        /// <summary>
        /// The alert currently open for stateful types, or the last one-shot alert created; null
        /// means no episode is in progress.
        /// </summary>
        Alert mActAlert = null;
        Dictionary<int, Alert> mActAlerts = new Dictionary<int, Alert>();
        /// <summary>
        /// Plain flag for callers with no effect inside this class.
        /// </summary>
        bool mMarker = false;
        public bool Marker
        {
            get { return mMarker; }
            set { mMarker = value; }
        }
        /// <summary>
        /// Start of the last alert returned by CreateAlert. It is public so a caller can restore it
        /// and keep duplicates suppressed after reloading definitions.
        /// </summary>
        DateTime? mLastAlert = null;
        public DateTime? LastAlert
        {
            get { return mLastAlert; }
            set { mLastAlert = value; }
        }

        /// <summary>
        /// The list is exposed without a setter; callers fill it in place before alerts are
        /// created.
        /// </summary>
        List<AlertRecipient> mRecipients = new List<AlertRecipient>();
        public List<AlertRecipient> Recipients
        {
            get { return mRecipients; }
        }

        /// <summary>
        /// Used only for the device number in devices-off details; RefreshData takes its own
        /// MeasureObject argument instead.
        /// </summary>
        MeasureObject mMO = null;

        #endregion
    }
}
