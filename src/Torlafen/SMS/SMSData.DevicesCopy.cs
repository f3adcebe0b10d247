/*
 * Holds one SMS request and its reply, with a byte encoding for each. A request is an 8-byte ID, a
 * flag byte (0 no reply, 1 wait for reply, 2 wait indefinitely) and three zero-terminated
 * single-byte strings: client ID, number, message. A reply is the ID, a state byte and the client
 * ID. The parse methods return the number of bytes consumed, 0 for a short or unterminated buffer,
 * and -1 for rejected content. The ID is accepted only if, read as DateTime ticks, it lies within
 * 15 days of UTC now.
 */
using System;
using Torlafen.SharedObj;

namespace Torlafen.SMS
{
    public class SMSData
    {
        #region Declarations
        private long mID = 0;
        private string mClientID = "";
        private string mMessage = "";
        private string mNumber = "";
        private SMSState mState = SMSState.New;
        private Boolean mWaitForReply = false;
        /// <summary>
        /// Czy nieskończenie długo czekać na potwierdzenie w NadajnikSMS
        /// </summary>
        private Boolean mWaitEternity = false;
        /// <summary>
        /// Czy użytkownik już zobaczył błąd
        /// </summary>
        private Boolean mConfirmed = false;
        #endregion
        #region Constructors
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
        #endregion
        #region Methods
        /// <summary>
        /// True only when a complete, valid request was parsed.
        /// </summary>
        public bool ParseData(byte[] buff)
        {
            return (ParseData(buff, 0, buff.Length) > 0);
        }
        /// <summary>
        /// Example: ID, flag, "c\0", "1\0", "m\0" gives 9 + 6 = 15 bytes consumed. Fields already
        /// set stay set when a later step returns 0 or -1.
        /// </summary>
        public int ParseData(byte[] buff, int offset, int count)
        {
            if (!HasHeader(buff, offset, count))
                return 0;
            mID = DataIntepreter.AsLong(buff, (uint)offset);
            if (mID < DateTime.UtcNow.AddDays(-15).Ticks || mID > DateTime.UtcNow.AddDays(15).Ticks)
                return -1;
            // A flag byte of 2 sets both WaitForReply and WaitEternity.
            mWaitForReply = buff[8 + offset] > 0;
            mWaitEternity = buff[8 + offset] == 2;
            int start = 9+offset;
            mClientID = GetString(buff, ref start, offset + count);
            if (mClientID == null)
                return 0;
            mNumber = GetString(buff, ref start, offset + count);
            if (mNumber == null)
                return 0;
            mMessage = GetString(buff, ref start, offset + count);
            if (mMessage == null)
                return 0;
            if (String.IsNullOrEmpty(mClientID) || String.IsNullOrEmpty(mNumber) || String.IsNullOrEmpty(mMessage))
                return -1;
            return start - offset;
        }
        private static bool HasHeader(byte[] buff, int offset, int count)
        {
            // Checks that the 9 header bytes (ID plus flag or state) exist in buff; count is only
            // compared to 9.
            return buff != null && offset >= 0 && count >= 9 && offset <= buff.Length - 9;
        }
        /// <summary>
        /// count is an end position, not a length; callers pass offset + count. Bytes become chars
        /// one by one. The result is null if the byte at count - 1 is reached without a terminator.
        /// If start is already at or past count, an empty string results, which callers reject as
        /// -1.
        /// </summary>
        private string GetString(byte[] buff, ref int start, int count)
        {
            string str = "";
            int i;
            for (i = start; i < count && i < buff.Length; i++)
            {
                if (buff[i] == '\0')
                    break;
                if (i == count - 1)
                    return null;
                str += (char)buff[i];
            }
            if (i == buff.Length && buff[i - 1] != '\0')
                return "";
            start = i + 1;
            return str;
        }
        public byte[] GetMessageBuff()
        {
            // 9 header bytes, the three strings, and one terminator each; a new byte array is
            // zero-filled, so the terminators need no writes.
            int size = 9 + mClientID.Length + mNumber.Length + mMessage.Length + 3;
            byte[] buff = new byte[size];
            DataIntepreter.ToBuff(buff, 0, mID);
            buff[8] = (byte)(mWaitForReply ? 1 : 0);
            if (mWaitForReply && mWaitEternity)
                buff[8] = (byte)2;

            int ndx = 9;
            PutString(buff, mClientID, ref ndx);
            PutString(buff, mNumber, ref ndx);
            PutString(buff, mMessage, ref ndx);

            return buff;

        }
        public byte[] GetReply()
        {
            // Header plus client ID plus its terminator.
            int size = 9 + mClientID.Length + 1;
            byte[] buff = new byte[size];
            DataIntepreter.ToBuff(buff, 0, mID);
            buff[8] = (byte)mState;

            int ndx = 9;
            PutString(buff, mClientID, ref ndx);
            return buff;
        }
        /// <summary>
        /// Writes only the low byte of each char, then skips one position for the zero terminator.
        /// </summary>
        private void PutString(byte[] buff, string text, ref int ndx)
        {
            int i = ndx;
            foreach (char c in text)
            {
                buff[i] = (byte)c;
                i++;
            }
            ndx = i + 1;
        }
        public bool ParseReply(byte[] buff)
        {
            return (ParseReply(buff, 0, buff.Length) > 0);
        }
        public int ParseReply(byte[] buff, int offset, int count)
        {
            if (!HasHeader(buff, offset, count))
                return 0;
            mID = DataIntepreter.AsLong(buff, (uint)offset);
            if (mID < DateTime.UtcNow.AddDays(-15).Ticks || mID > DateTime.UtcNow.AddDays(15).Ticks)
                return -1;
            int start = 8 + offset;

            // The state byte is not range-checked; values outside the enum display as "unknown".
            mState = (SMSState)buff[start];
            start++;

            mClientID = GetString(buff, ref start, offset + count);
            if (mClientID == null)
                return 0;

            if (String.IsNullOrEmpty(mClientID))
                return -1;

            return start-offset;
        }
        public override string ToString()
        {
            return String.Format("{0}: {1} - {2}", mNumber, TrimMessage(mMessage), GetStatusStr(mState));
        }

        private string TrimMessage(string msg)
        {
            // The display text is cut to its first 40 characters.
            if(msg.Length > 40)
                return msg.Substring(0, 40);
            return msg;
        }
        private string GetStatusStr(SMSState state)
        {
            switch (state)
            {
                case SMSState.New: return "wysyłanie";
                case SMSState.Sended: return "wysłany";
                case SMSState.Error: return "błąd";
            }
            return "unknown";
        }
        #endregion
        #region Properties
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
            get{return mWaitForReply;}
            set{mWaitForReply = value;}
        }
        /// <summary>
        /// Not part of either byte layout; kept only in memory.
        /// </summary>
        public bool Confirmed
        {
            get { return mConfirmed; }
            set { mConfirmed = value; }
        }
        /// <summary>
        /// Encoded only when WaitForReply is also true.
        /// </summary>
        public bool WaitEternity
        {
            get { return mWaitEternity; }
            set { mWaitEternity = value; }
        }
        #endregion

    }
}
