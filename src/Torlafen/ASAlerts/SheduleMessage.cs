/*
 * Builds the texts for one scheduled reminder: callers set the name, MOName, owner, details and
 * start time and fill the recipient lists through their getters, then read Subject and Message for
 * e-mail and SMS for a phone text. Subject and Message are rebuilt in Polish on each read, and SMS
 * runs its text through TrimName and NormalizeForSMS so it fits one plain-letter message.
 */
using System.Text;
using Torlafen.SMS;
using System.Collections.Generic;
using System;
using Torlafen.SharedObj;

namespace Torlafen.ASAlerts
{
	class SheduleMessage
	{
		private string mDBName = "";
		private string mMOName = "";
		private string mOwnerName = "";
		private string mName = "";
		private string mDetails = "";
		/// <summary>
		/// Defaults to the current time in UTC; Message shows it through ToLocalTime, so any value
		/// assigned to Start is treated as UTC.
		/// </summary>
		private DateTime mStart = DateTime.Now.ToUniversalTime() ;
		private List<string> mEmailRecipients = new List<string>();
		private List<string> mSMSRecipients = new List<string>();

		public SheduleMessage()
		{
		}

		/// <summary>
		/// Caps text at 135 minus otherLength characters so the two parts together stay within 135;
		/// e.g. with a 20-character MOName, a 130-character name is cut to its first 115 characters
		/// and then trimmed. Shorter text is only trimmed.
		/// </summary>
		private string TrimName(string text, int otherLength)
		{
			if (text.Length > 135 - otherLength)
				return text.Remove(135 - otherLength).Trim() ;
			else
				return text.Trim();
		}



		#region alej symboli

		/// <summary>
		/// Replaces each Polish diacritic letter with its plain Latin letter, keeping case and
		/// length, then cuts the result to at most 160 characters.
		/// </summary>
		private string NormalizeForSMS(string text)
		{
			char[] buff = text.ToCharArray();
			for(int i = 0; i < buff.Length; ++i)
			{
			switch (text[i])
				{
					case 'ó':
						buff[i] = 'o';
						break;
					case 'ą':
						buff[i] = 'a';
						break;
					case 'ć':
						buff[i] = 'c';
						break;
					case 'ę':
						buff[i] = 'e';
						break;
					case 'ł':
						buff[i] = 'l';
						break;
					case 'ń':
						buff[i] = 'n';
						break;
					case 'ś':
						buff[i] = 's';
						break;
					case 'ź':
						buff[i] = 'z';
						break;
					case 'ż':
						buff[i] = 'z';
						break;

					case 'Ó':
						buff[i] = 'O';
						break;
					case 'Ą':
						buff[i] = 'A';
						break;
					case 'Ć':
						buff[i] = 'C';
						break;
					case 'Ę':
						buff[i] = 'E';
						break;
					case 'Ł':
						buff[i] = 'L';
						break;
					case 'Ń':
						buff[i] = 'N';
						break;
					case 'Ś':
						buff[i] = 'S';
						break;
					case 'Ź':
						buff[i] = 'Z';
						break;
					case 'Ż':
						buff[i] = 'Z';
						break;
				}
			}

			string msg = new string(buff); 
			if (msg.Length >= 160)
				msg = msg.Remove(160);

			return msg;
		}
		#endregion

		#region properties

		public List<string> EmailRecipients
		{
			get { return mEmailRecipients; }
		}

		public List<string> PhoneRecipients
		{
			get { return mSMSRecipients; }
		}

		public string Subject
		{
			get
			{
				return string.Format("Przypomnienie dla {0} w pojeździe {1} jednostka {2}", mName, mMOName, mOwnerName);
			}
		}

		public string Message
		{
			get
			{
				StringBuilder msg = new StringBuilder();
				msg.Append("\r\nSzczegóły przypomnienia:\r\n") ;
				msg.AppendFormat("Zadanie: {0}\r\n", mName);
				msg.AppendFormat("Pojazd: {0}\r\n", mMOName);
				msg.AppendFormat("Jednostka: {0}\r\n", mOwnerName);
				msg.AppendFormat("Planowany czas wykonania: {0}\r\n", mStart.ToLocalTime().ToString("yyyy-MM-dd HH:mm"));

				// Details are appended as they are, with no line break of their own; an empty
				// value is skipped.
				if (mDetails != "")
					msg.Append(mDetails);

				msg.Append("\r\n");
				msg.Append("\r\n---\r\n");
				msg.Append("Wiadomość systemu Galtavan. Firma Przykładowa S.A.\r\n");
				msg.Append("Wiadomość wygenerowana automatycznie. Prosimy nie odpowiadać.\r\n");

				return msg.ToString() ;
			}
		}

		public string SMS
		{
			get
			{
				// The fixed words add 21 characters and TrimName keeps the name plus MOName within
				// 135, so the text is at most 156 characters before NormalizeForSMS.
				return NormalizeForSMS(string.Format("Przypomnienie o {0} dla {1}",
					TrimName(mName, mMOName.Length), mMOName));
			}
		}
		#endregion


		public string Name
		{
			get { return mName; }
			set { mName = value; }
		}

		public string DBName
		{
			get { return mDBName; }
			set { mDBName = value; }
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

		public DateTime Start
		{
			get { return mStart; }
			set { mStart = value; }
		}
	}
}
