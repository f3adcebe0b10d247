/*
 * Reads the records of an RPK memory-card file, in which each record is 16 bytes. ReadRecords
 * groups whole records into one RPKFrame that is decoded with the file's RPK header, and
 * GetRecordTime gives the RTC time of one record in such a frame.
 */
using System;
using Torlafen.SharedObj;
using System.IO;
using Torlafen.SharedObj.RPK;

namespace Torlafen.ASDevices
{
    public class RPKMMCFileMgr : MMCFileMgr
    {
        #region Constructor

        public RPKMMCFileMgr(FileInfo fileInfo)
            : base(fileInfo)
        {
            MMCHeader = new RPKMMCHeader();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads up to count records and drops any trailing partial record, then returns the number
        /// of whole records. If none are read, frame stays null and the method returns 0.
        /// </summary>
        public int ReadRecords(int count, out RPKFrame frame)
        {
            frame = null;
            byte[] buffer = new byte[count * 16];
            int nrOfBytesRead = Read(buffer, 0, count * 16);
            nrOfBytesRead = (nrOfBytesRead / 16) * 16;
            if (nrOfBytesRead == 0)
                return 0;

            frame = new RPKFrame();
            frame.SetData(buffer, nrOfBytesRead, (RPKMMCHeader)MMCHeader);
            return (nrOfBytesRead / 16);
        }

        protected override DateTime GetRecordTime(IFrame frame, int recIndex)
        {
            RPKFrame rpkFrame = (RPKFrame)frame;
            
            // An index outside the frame's records returns DateTime.MinValue.
            if (recIndex < 0 || recIndex >= rpkFrame.Records.Count)
                return DateTime.MinValue;
            return rpkFrame.Records[recIndex].RTCDate;
        }
        #endregion
    }
}
