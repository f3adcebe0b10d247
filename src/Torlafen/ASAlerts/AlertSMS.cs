/*
 * Holds the extra data for an SMS sent from the alert module: a database id, a flag telling
 * whether a result arrived, an untyped sender reference and an SMS type that starts as Alert.
 */
using System;
using Torlafen.SMS;
using Torlafen.DataTypes;

namespace Torlafen.ASAlerts
{
    class AlertSMS : SMSData
    {
        private int mDBID = 0;
        private bool mHaveResult = false;
        private object mSender = null;
        private Torlafen.DataTypes.SMSType mType = Torlafen.DataTypes.SMSType.Alert;
        public AlertSMS()
        {
        }

        public int BaseID
        {
            get { return mDBID; }
            set { mDBID = value; }
        }

        public bool HaveResult
        {
            get { return mHaveResult; }
            set { mHaveResult = value; }
        }

        public object Sender
        {
            get { return mSender; }
            set { mSender = value; }
        }

        public Torlafen.DataTypes.SMSType Type
        {
            get { return mType; }
            set { mType = value; }
        }
    }    
}
