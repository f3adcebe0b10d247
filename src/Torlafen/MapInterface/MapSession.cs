/*
 * Stores a session record as plain read/write properties over private fields, with no validation,
 * derived values or required order of setter calls.
 */
using System;

namespace Torlafen.MapInterface
{
    /// <summary>
    /// Klasa opisująca zachowanie sesji na serwerze kafelek. Tj. statystyki dostępu itp.
    /// </summary>
    public class MapSession
    {
        /// <summary>
        /// The parameterless constructor assigns nothing, so unset strings stay null, both DateTime
        /// fields hold DateTime.MinValue and the numeric fields hold zero.
        /// </summary>
        private long mSessionID;
        private string mSessionIP;
        private DateTime mSessionCreateTime;
        private DateTime mSessionAccessTime;
        private int mSessionAccessTimes;
        private string mSessionUserName;
        private string mSessionComment;

        /// <summary>
        /// Konstruktor bezparametrowy.
        /// </summary>
        public MapSession()
        {
        }

        /// <summary>
        /// Numer sesji.
        /// </summary>
        public long SessionID
        {
            // Values pass straight through in both directions; negatives, zero and duplicate IDs
            // are all accepted.
            get { return this.mSessionID; }
            set { this.mSessionID = value; }
        }

        public string SessionIP
        {
            get { return this.mSessionIP; }
            set { this.mSessionIP = value; }
        }

        public DateTime SessionCreateTime
        {
            // Setting this does not touch SessionAccessTime or SessionAccessTimes; each must be
            // updated separately.
            get { return this.mSessionCreateTime; }
            set { this.mSessionCreateTime = value; }
        }

        public DateTime SessionAccessTime
        {
            get { return this.mSessionAccessTime; }
            set { this.mSessionAccessTime = value; }
        }

        public int SessionAccessTimes
        {
            // Nothing in this class increments this value; it changes only when the setter is
            // called.
            get { return this.mSessionAccessTimes; }
            set { this.mSessionAccessTimes = value; }
        }

        public string SessionUserName
        {
            get { return this.mSessionUserName; }
            set { this.mSessionUserName = value; }
        }

        public string SessionComment
        {
            get { return this.mSessionComment; }
            set { this.mSessionComment = value; }
        }
    }
}
