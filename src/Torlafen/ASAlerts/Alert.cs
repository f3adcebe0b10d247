using System;
using System.Collections.Generic;
using System.Text;
using Torlafen.SrvTools;

namespace Torlafen.ASAlerts
{
	/// <summary>
	/// One alert raised by an alert definition for a vehicle: opened (New) at Start, closed (End)
	/// at Stop for the on/off kinds. The sender mails Subject and Message to EmailRecipients and
	/// sends SMS to PhoneRecipients; the alert object writes it to the database (Alarms).
	/// </summary>
	class Alert
	{
		private string mDBName = "";
		private int mIdAlarmDef = 0;
		private int mIdMeasureObject = 0;
		private string mName = "";
		private string mMOName = "";
		private string mOwnerName = "";
		private string mDetails = "";
		private string mSMSDetails = null;
		/// <summary>Start and Stop are kept in UTC, like the measure times they come from.</summary>
		private DateTime mStart = DateTime.UtcNow;
		private DateTime? mStop = null;
		private Location mStartLocation = null;
		private Location mStopLocation = null;
		private AlertFlag mState = AlertFlag.New;
		private List<ParamState> mParams = new List<ParamState>();
		private List<string> mEmailRecipients = new List<string>();
		private List<string> mPhoneRecipients = new List<string>();
		private List<AlertSMS> mSMSList = new List<AlertSMS>();

		public Alert()
		{
		}

		/// <summary>
		/// Swaps Polish letters for plain ones and cuts the text to one SMS (160 characters), as
		/// SheduleMessage does.
		/// </summary>
		private string NormalizeForSMS(string text)
		{
			const string from = "óąćęłńśźżÓĄĆĘŁŃŚŹŻ";
			const string to = "oacelnszzOACELNSZZ";
			char[] buff = text.ToCharArray();
			for (int i = 0; i < buff.Length; ++i)
			{
				int ndx = from.IndexOf(buff[i]);
				if (ndx >= 0)
					buff[i] = to[ndx];
			}
			string msg = new string(buff);
			if (msg.Length >= 160)
				msg = msg.Remove(160);
			return msg;
		}

		#region properties
		public string Subject
		{
			get
			{
				return string.Format("{0} {1} w pojeździe {2} jednostka {3}",
					mState == AlertFlag.New ? "Alarm" : "Koniec alarmu", mName, mMOName, mOwnerName);
			}
		}

		public string Message
		{
			get
			{
				StringBuilder msg = new StringBuilder();
				msg.Append("\r\nSzczegóły alarmu:\r\n");
				msg.AppendFormat("Alarm: {0}\r\n", mName);
				msg.AppendFormat("Pojazd: {0}\r\n", mMOName);
				msg.AppendFormat("Jednostka: {0}\r\n", mOwnerName);
				msg.AppendFormat("Początek: {0}\r\n", mStart.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"));
				if (mStop.HasValue)
					msg.AppendFormat("Koniec: {0}\r\n", mStop.Value.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"));
				if (mStartLocation != null && mStartLocation.Correct)
					msg.AppendFormat("Położenie: {0:F5}, {1:F5}\r\n", mStartLocation.Latitude, mStartLocation.Longitude);

				if (!string.IsNullOrEmpty(mDetails))
					msg.Append(mDetails);

				msg.Append("\r\n");
				msg.Append("\r\n---\r\n");
				msg.Append("Wiadomość systemu Galtavan. Firma Przykładowa S.A.\r\n");
				msg.Append("Wiadomość wygenerowana automatycznie. Prosimy nie odpowiadać.\r\n");
				return msg.ToString();
			}
		}

		/// <summary>The alert's name and vehicle, with the short details when the kind has them.</summary>
		public string SMS
		{
			get
			{
				string text = string.Format("{0}{1}: {2} {3}", mState == AlertFlag.New ? "" : "Koniec: ",
					mName, mMOName, mStart.ToLocalTime().ToString("yyyy-MM-dd HH:mm"));
				if (!string.IsNullOrEmpty(mSMSDetails))
					text += " " + mSMSDetails;
				return NormalizeForSMS(text);
			}
		}

		public string DBName
		{
			get { return mDBName; }
			set { mDBName = value; }
		}

		public int IdAlarmDef
		{
			get { return mIdAlarmDef; }
			set { mIdAlarmDef = value; }
		}

		public int IdMeasureObject
		{
			get { return mIdMeasureObject; }
			set { mIdMeasureObject = value; }
		}

		public string Name
		{
			get { return mName; }
			set { mName = value; }
		}

		public string MOName
		{
			get { return mMOName; }
			set { mMOName = value; }
		}

		public string OwnerName
		{
			get { return mOwnerName; }
			set { mOwnerName = value; }
		}

		public string Details
		{
			get { return mDetails; }
			set { mDetails = value; }
		}

		public string SMSDetails
		{
			get { return mSMSDetails; }
			set { mSMSDetails = value; }
		}

		public DateTime Start
		{
			get { return mStart; }
			set { mStart = value; }
		}

		public DateTime? Stop
		{
			get { return mStop; }
			set { mStop = value; }
		}

		public Location StartLocation
		{
			get { return mStartLocation; }
			set { mStartLocation = value; }
		}

		public Location StopLocation
		{
			get { return mStopLocation; }
			set { mStopLocation = value; }
		}

		public AlertFlag State
		{
			get { return mState; }
			set { mState = value; }
		}

		public List<ParamState> Params
		{
			get { return mParams; }
		}

		public List<string> EmailRecipients
		{
			get { return mEmailRecipients; }
		}

		public List<string> PhoneRecipients
		{
			get { return mPhoneRecipients; }
		}

		/// <summary>The SMS sent for this alert; read under AlertSender.SMSSynchObject.</summary>
		public List<AlertSMS> SMSList
		{
			get { return mSMSList; }
		}
		#endregion
	}
}
