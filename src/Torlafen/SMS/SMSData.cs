/*
 * Holds one SMS request and encodes or decodes it as a byte record: an 8-byte ID, one byte, then
 * zero-terminated single-byte strings. GetMessageBuff and ParseData handle the request (flag byte,
 * client ID, number, message), while GetReply and ParseReply handle the answer (state byte, client
 * ID). Both parsers return the number of bytes consumed. They return 0 when the data is too short
 * or a string has no terminator, and -1 when the ID lies more than 15 days from now in ticks or a
 * required string is empty.
 */
using System;
using Torlafen.SharedObj;

namespace Torlafen.SMS
{
	public class SMSData
	{
		private long mID = 0;

		private string mClientID = "";
		private string mMessage = "";
		private string mNumber = "";
		private SMSState mState = SMSState.New;
		bool mWaitForReply = false;
		bool mWaitEternity = false;
		bool mConfirmed = false;

		public SMSData()
		{
		}

		public SMSData(string nr, string msg, string clientID, long id)
		{
			mNumber = nr;
			mMessage = msg;
			mClientID = clientID;
			mID = id;
		}

		#region Serwer iface

		public bool ParseData(byte[] buff)
		{
			return ParseData(buff, 0, buff.Length) > 0;
		}

		/// <summary>
		/// Parses starting at offset; the flag byte sets WaitForReply when above 0 and WaitEternity
		/// when it equals 2.
		/// </summary>
		public int ParseData(byte[] buff, int offset, int count)
		{
			if (offset < 0 || buff.Length - offset < 9)
				return 0;

            mID = DataIntepreter.AsLong(buff, (uint)offset);
			if (mID < DateTime.UtcNow.AddDays(-15).Ticks || mID > DateTime.UtcNow.AddDays(15).Ticks)
				return -1;

			mWaitForReply = buff[8 + offset] > 0;
			mWaitEternity = buff[8 + offset] == 2;

			int ndx = 9 + offset;
			mClientID = GetString(buff, ref ndx, count);
			if (mClientID == null)
				return 0;

			mNumber = GetString(buff, ref ndx, count);
			if (mNumber == null)
				return 0;

			mMessage = GetString(buff, ref ndx, count);
			if (mMessage == null)
				return 0;

			if (string.IsNullOrEmpty(mClientID) || string.IsNullOrEmpty(mNumber) || string.IsNullOrEmpty(mMessage))
				return -1;

			return ndx - offset;
		}

		/// <summary>
		/// Reads bytes as chars up to 0x00 and moves start past the terminator. Returns null when
		/// the limit is reached before a terminator, which the parsers report as 0. An empty
		/// result, from a leading 0x00 or from starting at the end, makes them return -1.
		/// </summary>
		private string GetString(byte[] buff, ref int start, int count)
		{
			string val = "";

			int limit = Math.Min(count, buff.Length);
			int end = start;
			while (end < limit)
			{
				if (buff[end] == 0)
					break;
				if (end == limit - 1)	//last index but not 0x00
					return null;

				val += (char)buff[end];

				end++;
			}
			if (end == buff.Length && buff[end-1] != 0)
				return "";
			
			start = end + 1;
			return val;
		}


		public byte[] GetMessageBuff()
		{
			// Example: a client ID of 2, a number of 9 and a message of 10 characters give 9 + 2 +
			// 9 + 10 + 3 = 33 bytes.
			int size = 9 + 	//checksum + 8bajtów wait od nr do msg
				mClientID.Length +
				mNumber.Length +
				mMessage.Length +
				3;	//0x00 * 3;

			byte[] buff = new byte[size];

			DataIntepreter.ToBuff(buff, 0, mID);			// 8 bajtów

			buff[8] = (byte)(mWaitForReply ? 1 : 0);
			// 2 is written only when both flags are set; WaitEternity on its own encodes as 0.
			if (mWaitForReply && mWaitEternity)
				buff[8] = 2;

			int ndx = 9;
			PutString(buff, mClientID, ref ndx);
			PutString(buff, mNumber, ref ndx);
			PutString(buff, mMessage, ref ndx);

			return buff;
		}

		public byte[] GetReply()
		{
			int size = 9 + 	//checksum + 8 bajtów
				mClientID.Length +
				1;	//0x00;

			byte[] buff = new byte[size];

			DataIntepreter.ToBuff(buff, 0, mID);			// 8 bajtów

			//checksum 8 bajtów zarezerwowana na początku
			buff[8] = (byte)mState;

			int ndx = 9;
			PutString(buff, mClientID, ref ndx);

			return buff;
		}

		/// <summary>
		/// Writes the low byte of each char and leaves one byte unwritten as the terminator,
		/// relying on the new array being zero-filled.
		/// </summary>
		private void PutString(byte[] buff, string text, ref int ndx)
		{
			int writeNdx = ndx;
			for (int i = 0; i < text.Length; ++i)
			{
				buff[writeNdx] = (byte)text[i];
				writeNdx++;
			}
			ndx = writeNdx + 1;
		}
		#endregion

		public bool ParseReply(byte[] buff)
		{
			return ParseReply(buff, 0, buff.Length) > 0;
		}

		public int ParseReply(byte[] buff, int offset, int count)
		{
			if (offset < 0 || buff.Length - offset < 9)
				return 0;

            mID = DataIntepreter.AsLong(buff, (uint)offset);
            if (mID < DateTime.UtcNow.AddDays(-15).Ticks || mID > DateTime.UtcNow.AddDays(15).Ticks)
				return -1;


			int ndx = 8 + offset;

			// Any byte value is cast to SMSState without a range check.
			mState = (SMSState)buff[ndx];
			ndx++;

			mClientID = GetString(buff, ref ndx, count);
			if (mClientID == null)
				return 0;

			if (string.IsNullOrEmpty(mClientID))
				return -1;

			return ndx - offset;
		}

		public override string ToString()
		{
			return string.Format("{0}: {1} - {2}", mNumber, TrimMessage(mMessage), GetStatusStr(mState));
		}

		private string TrimMessage(string msg)
		{
			if (msg.Length > 40)
				return msg.Substring(0, 40);
			else
				return msg;
		}

		/// <summary>
		/// States other than New, Sended and Error map to "unknown".
		/// </summary>
		private string GetStatusStr(SMSState state)
		{
			switch (state)
			{
				case SMSState.New:
					return "wysyłanie";
				case SMSState.Sended:
					return "wysłany";
				case SMSState.Error:
					return "błąd";
			}
			return "unknown";
		}


		#region properties

		public long ID
		{
			get { return mID; }
			set { mID = value; }
		}

		public string ClientID
		{
			get { return mClientID; }
			set { mClientID = value; }
		}

		public string Message
		{
			get { return mMessage; }
			set { mMessage = value; }
		}

		public string Number
		{
			get { return mNumber; }
			set { mNumber = value; }
		}

		public SMSState State
		{
			get { return mState; }
			set { mState = value; }
		}

		public bool WaitForReply
		{
			get { return mWaitForReply; }
			set { mWaitForReply = value; }
		}

		/// <summary>
		/// Confirmed is not written by GetMessageBuff or GetReply, and the parsers do not read it.
		/// </summary>
		public bool Confirmed
		{
			get { return mConfirmed; }
			set { mConfirmed = value; }
		}

		public bool WaitEternity
		{
			get { return mWaitEternity; }
			set { mWaitEternity = value; }
		}
		#endregion

	}
}
