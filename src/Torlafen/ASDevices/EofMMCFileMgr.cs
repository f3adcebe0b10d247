/*
 * Specializes the file manager for 32-byte records. ReadRecords pulls raw bytes through the base
 * Read and wraps whole records in a frame. GetRecordTime supplies the neighbour timestamps that
 * CheckRecord uses.
 */
using System;
using System.IO;
using Torlafen.SharedObj;
using Torlafen.SharedObj.EyeTekOffline;

namespace Torlafen.ASDevices
{
	public class EofMMCFileMgr : MMCFileMgr
	{
		public EofMMCFileMgr(FileInfo fileInfo) : base(fileInfo)
		{
			MMCHeader= new EyeTekMMCHeader();
		}

		public int ReadRecords(int count, out EyeTekOfflineFrame frame)
		{
			frame= null;
			byte[] buff= new byte[count*32];
			int readed= Read(buff, 0, count*32);
			// A partial trailing record is dropped. For example, 100 bytes read become 96 bytes,
			// which is 3 records.
			readed= (readed/32) * 32; //eliminacija na nepotpolin zapis
			if(readed == 0)
				return 0;
			frame= new EyeTekOfflineFrame();
			frame.SetData(buff, readed, (EyeTekMMCHeader) MMCHeader);
			return (readed/32);
		}

		protected override DateTime GetRecordTime(IFrame frame, int recIndex)
		{
			EyeTekOfflineFrame eotFrame= (EyeTekOfflineFrame) frame;
			// An out-of-range index returns DateTime.MinValue, which CheckRecord treats as having
			// no neighbour.
			if(recIndex<0 || recIndex>=eotFrame.Records.Count)
				return DateTime.MinValue;
			return eotFrame.Records[recIndex].RTCDate;
		}
	}
}
