/*
 * Decides whether one alert definition matches an incoming alert message and, if so, builds an
 * Alert from it. CreateAlert first filters the message by kind, or for OffDevices by device type.
 * It then collects the message's parameter values whose id and type the definition lists. Last, it
 * fills a new Alert with the definition's id, model and formatted text, plus one line per
 * collected value. The Marker flag is set and read by MeasureObject to prune definitions.
 */
using System;
using System.Collections.Generic;
using Torlafen.DataTypes;


namespace Torlafen.ASAlerts
{
    internal class AlertDefinition
    {
        private int mIdAlarmDef;
        private string mModel;
        private string mMessage;
        private AlertAreaClass mArea;

        /// <summary>
        /// Message kinds (AlertMessageTypes cast to int) this definition reacts to; consulted for
        /// every kind except OffDevices.
        /// </summary>
        private List<int> mTypes;
        /// <summary>
        /// Ids used two ways: parameter ids to pick from the message, and for OffDevices also the
        /// device type that must be listed.
        /// </summary>
        private List<int> mParams;

        /// <summary>
        /// Set by MeasureObject.MarkAlerts; definitions still set when MeasureObject.RemoveAlerts
        /// runs are removed.
        /// </summary>
        private bool mMarker = false;


        public AlertDefinition()
        {
            mTypes = new List<int>();
            mParams = new List<int>();
        }
        /// <summary>
        /// Returns null when the definition does not apply, otherwise a New alert; an MOParams
        /// message that passes the kind check yields an alert with no lines.
        /// </summary>
        public Alert CreateAlert(AlertMessage msg)
        {
            List<MeasureParamsMessage> lstm = new List<MeasureParamsMessage>();
            bool dtc = false;
            DTCMessage dm = null;
            // OffDevices messages are expected to be DTCMessage instances; the cast throws
            // InvalidCastException otherwise.
            if (msg.Type == AlertMessageTypes.OffDevices)
            {
                dtc = true;
                dm = (DTCMessage)msg;
            }

            if (dtc)
            {
                if (!mParams.Contains((int)dm.DeviceType))
                    return null;
            }
            else
            {
                if (!mTypes.Contains((int)msg.Type))
                    return null;
            }


            switch (msg.Type)
            {
                case AlertMessageTypes.MOParams:
                    break;

                default:

                    // Example: a WorkTime message with values of id 5 and id 9, and mParams
                    // holding only 5: id 9 is skipped, and id 5 is kept only if its Type also
                    // equals the message kind.
                    for (int i = 0; i < msg.Count; i++)
                    {
                        ParamValueBase pm = msg.ParamsArray[i];

                        // lista pobrana z bazy - ale może byc ich więcej - stąd taka pętla na warunkach
                        if (!mParams.Contains(pm.IdParameter))
                            continue;

                        if (dtc)
                        {
                            if (pm.Type != dm.DeviceType)
                                continue;
                        }
                        else
                            if (pm.Type != msg.Type)
                                continue;

                        if (msg.Type == AlertMessageTypes.WorkTime)
                        {
                            WorkTimeAlertMsg m = (WorkTimeAlertMsg)msg;
                            NameValueMessage nm = (NameValueMessage)pm;
                            // Each matching WorkTime value gets its own WorkedTimeMessage, taking
                            // the message's timing fields and the value's Name, so each becomes a
                            // separate alert line.
                            WorkedTimeMessage wtm = new WorkedTimeMessage(m.IdMO, nm.Name, m.WorkTime, m.RepeatCount, m.GetTime, m.Contract, m.MsgKind);
                            wtm.ParamsArray[0] = pm;
                            lstm.Add(wtm);
                        }
                        else
                            lstm.Add((MeasureParamsMessage)pm);
                    }

                    // For every kind except MOParams, no matching value means no alert.
                    if (lstm.Count == 0)
                        return null;

                    break;
            }


            Alert a = new Alert();

            a.IdAlarmDef = this.mIdAlarmDef;

            a.Priority = 0;
            a.Message = CreateMessage();
            a.Model = this.mModel;

            a.State = AlertFlag.New;
            a.Generated = DateTime.UtcNow;

            a.MeasureTime = msg.GetTime;

            foreach (MeasureParamsMessage m in lstm)
                a.AddLine(m.IdParameter, m.Type, 0, m.GetDetails());

            // Only a Time message marks the alert as a time criterion, while AreaCriterion follows
            // the definition's Area, not the message; AlertEventsList.IndexOf compares both flags.
            a.TimeCriterion = msg.Type == AlertMessageTypes.Time;
            a.AreaCriterion = (mArea != AlertAreaClass.None);


            return a;
        }


        /// <summary>
        /// Example: mMessage "Limit {0}" with mModel "Speed" gives "Limit Speed"; a null or empty
        /// mMessage gives the model alone. Only the literal {0} is replaced.
        /// </summary>
        private string CreateMessage()
        {
            if (string.IsNullOrEmpty(mMessage))
                return mModel;

            return mMessage.Replace("{0}", mModel);
        }
        #region properties
        public int IdAlarmDef
        {
            get { return mIdAlarmDef; }
            set { mIdAlarmDef = value; }
        }

        public string Model
        {
            get { return mModel; }
            set { mModel = value; }
        }

        public AlertAreaClass Area
        {
            get { return mArea; }
            set { mArea = value; }
        }

        public string Message
        {
            get { return mMessage; }
            set { mMessage = value; }
        }


        public List<int> Types
        {
            get { return mTypes; }
        }

        public List<int> Params
        {
            get { return mParams; }
        }


        public bool Marker
        {
            get { return mMarker; }
            set { mMarker = value; }
        }

        #endregion
    }
}
