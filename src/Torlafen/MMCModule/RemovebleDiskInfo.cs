/*
 * Holds one removable drive's letter, label, size in bytes, interval and device type, all readable
 * and writable, and turns them into a one-line description for display.
 */
using System.Text;
using Microsoft.Win32;
using Torlafen.DataTypes;

namespace Torlafen.MMCModule
{
    public class RemovebleDiskInfo
    {
        private char mLetter;
        private string mLabel;
        private long mDiskSize;
        private int mInterval;
        private DeviceType mType;

        /// <summary>
        /// Starts with an empty label, zero size and interval, and an Undefined type, so ToString
        /// prints only the letter.
        /// </summary>
        public RemovebleDiskInfo(char letter)
        {
            mLetter = letter;
            mLabel = "";
            mDiskSize = 0;
            mInterval = 0;
            mType = DeviceType.Undefined;
        }

        /// <summary>
        /// Parts that are empty or zero are left out. Example: letter E, label CARD, size 2,097,152
        /// bytes and interval 5 give "E: CARD [2.0 MB] 5s". The decimal separator follows the
        /// current culture.
        /// </summary>
        public override string ToString()
        {
            StringBuilder buf = new StringBuilder();

            // letter
            buf.AppendFormat("{0}:", mLetter);
            
            // label
            if (mLabel != "")
                buf.AppendFormat(" {0}", mLabel);
            
            // disk size
            if (mDiskSize > 0)
                buf.AppendFormat(" [{0:f1} MB]", mDiskSize / 1024.0 / 1024.0);
            
            // interval
            if (mInterval > 0)
                buf.AppendFormat(" {0}s", mInterval);

            return buf.ToString();
        }

        public char Letter
        {
            get { return mLetter; }
            set { mLetter = value; }
        }

        public string Label
        {
            get { return mLabel; }
            set { mLabel = value; }
        }

        public long DiskSize
        {
            get { return mDiskSize; }
            set { mDiskSize = value; }
        }

        public DeviceType DevType
        { 
            get { return mType; }
            set { mType = value; }
        }

        public int Interval
        {
            get { return mInterval; }
            set { mInterval = value; }
        }
    }
}
