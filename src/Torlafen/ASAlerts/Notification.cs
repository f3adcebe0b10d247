/*
 * Holds one user notice for a vehicle, turns measurement messages into On or Off states and
 * formats the outgoing texts. When ProcessMsg finds a matching message it stores that message's
 * time in mTime. GetSubject, GetMessage and GetSMS then build Polish texts from the vehicle name,
 * the event name and that time, so the time appears only after a match. The recipient lists start
 * empty and callers fill them through the getters.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Torlafen.DataTypes;
using Torlafen.SrvTools;

namespace Torlafen.ASAlerts
{
	/// <summary>
	/// A one-time notice a user set on a vehicle (MObjectNotifications): tell the recipients when
	/// the vehicle starts or stops moving. ProcessMsg gives On once the vehicle's values meet the
	/// condition, else Off.
	/// </summary>
	class Notification
	{
		private int mID = 0;
		private string mDBName = "";
		private string mVehicle = "";
		private NoticeType mType = NoticeType.Undefined;
		private DateTime mCreateTime = DateTime.MinValue;
		/// <summary>
		/// Null until ProcessMsg finds a match; while it is null, GetMessage and GetSMS leave out
		/// their time lines.
		/// </summary>
		private DateTime? mTime = null;
		private string mParams = "";
		private bool mMarker = false;
		private List<string> mMailRecipients = new List<string>();
		private List<string> mSMSRecipients = new List<string>();

		public Notification()
		{
		}

		/// <summary>
		/// OnStartMove is met by a speed above 0, OnStopMove by a speed of 0; other kinds and
		/// messages without a speed give Off.
		/// </summary>
		public NoticeState ProcessMsg(MeasureParamsMessage msg)
		{
			foreach (ParamValueBase v in msg.Values)
			{
				if (v.Type != ParamTypes.Speed || !(v is DoubleValue || v is LongValue))
					continue;
				double speed = v is DoubleValue ? ((DoubleValue)v).Value : ((LongValue)v).Value;
				// The first speed value that meets the condition wins. A stop notice stays Off at
				// speed 0.5, since only exactly 0 counts as stopped.
				if ((mType == NoticeType.OnStartMove && speed > 0) || (mType == NoticeType.OnStopMove && speed == 0))
				{
					mTime = msg.Time;
					return NoticeState.On;
				}
			}
			return NoticeState.Off;
		}

		public string GetSubject()
		{
			return string.Format("Powiadomienie: {0} - {1}", mVehicle, GetEventName());
		}

		public string GetMessage()
		{
			StringBuilder msg = new StringBuilder();
			msg.AppendFormat("Pojazd: {0}\r\n", mVehicle);
			msg.AppendFormat("Zdarzenie: {0}\r\n", GetEventName());
			if (mTime.HasValue)
				msg.AppendFormat("Czas: {0}\r\n", mTime.Value.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"));
			msg.Append("\r\n---\r\n");
			msg.Append("Wiadomość wygenerowana automatycznie. Prosimy nie odpowiadać.\r\n");
			return msg.ToString();
		}

		public string GetSMS()
		{
			string text = string.Format("{0}: {1}", mVehicle, GetEventName());
			if (mTime.HasValue)
				text += " " + mTime.Value.ToLocalTime().ToString("yyyy-MM-dd HH:mm");
			// The text is cut to its first 160 characters; a 175-character text keeps characters 0
			// to 159.
			return text.Length > 160 ? text.Remove(160) : text;
		}

		private string GetEventName()
		{
			switch (mType)
			{
				case NoticeType.OnStartMove: return "Rozpoczecie jazdy";
				case NoticeType.OnStopMove: return "Zakonczenie jazdy";
				case NoticeType.OnEnterArea: return "Wjazd do obszaru";
			}
			// Kinds without a Polish label fall back to the enum member name.
			return mType.ToString();
		}

		#region properties
		public int ID
		{
			get { return mID; }
			set { mID = value; }
		}

		public string DBName
		{
			get { return mDBName; }
			set { mDBName = value; }
		}

		public string Vehicle
		{
			get { return mVehicle; }
			set { mVehicle = value; }
		}

		public NoticeType Type
		{
			get { return mType; }
			set { mType = value; }
		}

		public DateTime CreateTime
		{
			get { return mCreateTime; }
			set { mCreateTime = value; }
		}

		public string Params
		{
			get { return mParams; }
			set { mParams = value; }
		}

		public bool Marker
		{
			get { return mMarker; }
			set { mMarker = value; }
		}

		/// <summary>
		/// Get-only: the list is created with the object, and callers add recipients to it in
		/// place.
		/// </summary>
		public List<string> MailRecipients
		{
			get { return mMailRecipients; }
		}

		public List<string> SMSRecipients
		{
			get { return mSMSRecipients; }
		}
		#endregion
	}
}
