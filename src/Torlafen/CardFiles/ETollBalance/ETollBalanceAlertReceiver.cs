/*
 * Describes one worker who receives a balance alert: contact details plus an AlarmMsgTypes flag
 * set that selects e-mail, text message and mobile-app push.
 */
using Torlafen.DataTypes;

namespace Torlafen.CardFiles.ETollBalance
{
    public class ETollBalanceAlertReceiver
    {
        public int IdETollBalanceAlertReceiver { get; set; }
        public int IdETollBalanceAlertDefinition { get; set; } = 0;
        public int IdWorker { get; set; }
        public string WorkerName { get; set; }
        public string WorkerPhoneNumber { get; set; }
        public string WorkerEMail { get; set; }
        public bool WorkerHasPushConfigured { get; set; } = false;
        public AlarmMsgType AlarmMsgTypes { get; set; }
        /// <summary>
        /// Each Has*Alert property reads or toggles one flag. The getter checks that all of the
        /// flag's bits are set, and the setter adds them with |= or clears them with &amp;= ~,
        /// leaving the other channels alone. For example, with Email and TextMsg set, HasSMSAlert =
        /// false leaves only Email.
        /// </summary>
        public bool HasEMailAlert
        {
            get => (AlarmMsgTypes & AlarmMsgType.Email) == AlarmMsgType.Email;
            set
            {
                if (value) AlarmMsgTypes |= AlarmMsgType.Email;
                else AlarmMsgTypes &= ~AlarmMsgType.Email;
            }
        }

        public bool HasSMSAlert
        {
            get => (AlarmMsgTypes & AlarmMsgType.TextMsg) == AlarmMsgType.TextMsg;
            set
            {
                if (value) AlarmMsgTypes |= AlarmMsgType.TextMsg;
                else AlarmMsgTypes &= ~AlarmMsgType.TextMsg;
            }
        }
        public bool HasPushAlert
        {
            get => (AlarmMsgTypes & AlarmMsgType.MobileApp) == AlarmMsgType.MobileApp;
            set
            {
                if (value) AlarmMsgTypes |= AlarmMsgType.MobileApp;
                else AlarmMsgTypes &= ~AlarmMsgType.MobileApp;
            }
        }
    }
}
