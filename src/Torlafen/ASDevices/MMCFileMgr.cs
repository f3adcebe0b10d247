/*
 * Tracks reading progress through one data file using a confirm-or-rollback scheme. Read advances
 * the stream and clears StoreConfirmed, while counters and MaxRecordTime accumulate as records are
 * checked. ConfirmStoredData(true) copies the counters into the Confirmed fields and saves them in
 * the registry, under a key per serial number with a subkey per file name.
 * ConfirmStoredData(false) restores the last copy. Init must run first: it validates the name date
 * and header, seeks to the data start and restores saved progress. DisposeAndCleanup then removes
 * the file's subkey and moves the file into an Archive or Corrupted subfolder.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Torlafen.SharedObj;

namespace Torlafen.ASDevices
{
	public abstract class MMCFileMgr
	{
		private const int StartDataPos= 1024;
		private const int HeaderBytesCount= 1024;
		/// <summary>
		/// Rollbacks allowed in a row before the file is given up: the fourth consecutive failure
		/// marks it corrupted.
		/// </summary>
		private const int MaxFailedCount= 3;
		private const int IntervalTolerance= 2; //sec
		private const int ProcessingInfoSendedCycle= 1000;

		protected BaseMMCHeader MMCHeader;
		protected uint SerialNumber;
		
		private bool Disposed;
		private FileInfo FInfo;
		private FileStream FStream;
		private bool FileCorupted;
		private int ConfirmationFailedCount;
		private bool StoreConfirmed;

		/// <summary>
		/// Interval is the accepted record spacing in seconds. NewInterval is a candidate spacing
		/// waiting to be seen once more before it is adopted. Both start at -1.
		/// </summary>
		private int Interval;
		private int NewInterval;

		private long StreamPosConfirmed;
		private bool EndOfFileReached;
		private bool EndOfFileReachedConfirmed;

		private DateTime MaxRecordTime;
		private DateTime MaxRecordTimeConfirmed;

		private int FirstOmittedRecords;
		private int FirstOmittedRecordsConfirmed;
		private int BadRecords;
		private int BadRecordsConfirmed;
		private int TotalProcesedRecords;
		private int TotalProcesedRecordsConfirmed;
		private int LastSendedTotalRecCount;

		protected abstract DateTime GetRecordTime(IFrame frame, int recIndex);

		public MMCFileMgr(FileInfo fileInfo)
		{
			FInfo= fileInfo;
			Disposed= false;
			FileCorupted= false;
			ConfirmationFailedCount= 0;
			StoreConfirmed= true;

			Interval= -1;
			NewInterval= -1;

			EndOfFileReached= false;
			EndOfFileReachedConfirmed= false;

			MaxRecordTime= DateTime.MinValue;
			MaxRecordTimeConfirmed= DateTime.MinValue;

			FirstOmittedRecords= 0;
			FirstOmittedRecordsConfirmed= 0;
			BadRecords= 0;
			BadRecordsConfirmed= 0;
			TotalProcesedRecords= 0;
			TotalProcesedRecordsConfirmed= 0;
			LastSendedTotalRecCount= 0;
		}

		public bool Init()
		{
			// Set first so that every early return leaves the file marked corrupted. It is cleared
			// only on success.
			FileCorupted= true;
			try
			{
				if(GetDateFromName(FInfo.Name) == DateTime.MinValue)
					return false;
				FStream = new FileStream(FInfo.FullName, FileMode.Open);
				byte[] hBuff= new byte[HeaderBytesCount];
				if(FStream.Read(hBuff, 0, HeaderBytesCount) != HeaderBytesCount) 
				{
					FStream.Close();
					return false;
				}
				MMCHeader.SetHeaderBuff(hBuff);
				if(!MMCHeader.Parse()) 
				{
					FStream.Close();
					return false;
				}
				FStream.Seek(MMCHeader.StartPosition, SeekOrigin.Begin);
				StreamPosConfirmed= FStream.Position;
				SerialNumber= BaseMMCHeader.GetSerialNumber(GetSerialNumber());

				RegistryKey masterKey= Registry.LocalMachine;
				// MaxRecordTime is stored per serial number, not per file, so records no newer
				// than data already stored from another file of the same device are rejected.
				masterKey = masterKey.OpenSubKey("Software\\LANNOBEX\\GaltaVan\\MMCFilesInfo\\"+GetSerialNumber());
				if(masterKey != null)
				{
					object recTime= masterKey.GetValue("MaxRecordTime");
					if(recTime != null)
					{
						long maxRecordTicks= long.Parse((string) recTime);
						MaxRecordTime= DateTime.MinValue+TimeSpan.FromTicks(maxRecordTicks);
					}
					// The per-file subkey restores the resume position and the counters, so an
					// interrupted file continues where it was last confirmed.
					masterKey= masterKey.OpenSubKey(FInfo.Name.ToUpper());
					if(masterKey != null)
					{
						recTime= masterKey.GetValue("EndOfFileReached");
						if(recTime != null)
							EndOfFileReached= (((int)recTime) == 1)?true:false;
						recTime= masterKey.GetValue("StreamStartPosition");
						if(recTime != null)
						{
							long streamStartPosition= long.Parse((string) recTime);
							FStream.Seek(streamStartPosition, SeekOrigin.Begin);
						}
						recTime= masterKey.GetValue("FirstOmittedRecords");
						if(recTime != null)
							FirstOmittedRecords= (int) recTime;
						recTime= masterKey.GetValue("BadRecords");
						if(recTime != null)
							BadRecords= (int) recTime;
						recTime= masterKey.GetValue("TotalProcesedRecords");
						if(recTime != null)
							TotalProcesedRecords= (int) recTime;
					}
				}
			}
			catch(Exception ex)
			{
				string message= ex.Message;
				if(FStream != null)
					FStream.Close();
				return false;
			}
			// The Confirmed copies start equal to the restored values, so a rollback before the
			// first confirmation returns to them.
			FileCorupted= false;
			EndOfFileReachedConfirmed= EndOfFileReached;
			MaxRecordTimeConfirmed= MaxRecordTime;
			FirstOmittedRecordsConfirmed= FirstOmittedRecords;
			BadRecordsConfirmed= BadRecords;
			TotalProcesedRecordsConfirmed= TotalProcesedRecords;
			return true;
		}

		/// <summary>
		/// Safe to call more than once: later calls return early. The file's subkey is deleted
		/// without error if it is missing.
		/// </summary>
		public void DisposeAndCleanup()
		{
			if(Disposed)
				return;
			if(FStream != null)
				FStream.Close();
			RegistryKey masterKey= Registry.LocalMachine;
			masterKey.DeleteSubKey("Software\\LANNOBEX\\GaltaVan\\MMCFilesInfo\\"+GetSerialNumber()+"\\"+FInfo.Name.ToUpper(), false);
			if(FileCorupted && FInfo.Exists)
			{
				Directory.CreateDirectory(FInfo.DirectoryName+"\\"+"Corrupted");
				// Any same-named file in the target folder is deleted first, because MoveTo fails
				// when the destination exists.
				File.Delete(FInfo.DirectoryName+"\\Corrupted\\"+FInfo.Name);
				FInfo.MoveTo(FInfo.DirectoryName+"\\Corrupted\\"+FInfo.Name);
			}
			else
			{
				Directory.CreateDirectory(FInfo.DirectoryName+"\\"+"Archive");
				File.Delete(FInfo.DirectoryName+"\\Archive\\"+FInfo.Name);
				FInfo.MoveTo(FInfo.DirectoryName+"\\Archive\\"+FInfo.Name);
			}
			Disposed= true;
		}

		/// <summary>
		/// Unlike DisposeAndCleanup, this only closes the stream: the file stays in place and its
		/// registry progress is kept.
		/// </summary>
		public void Dispose()
		{
			if(FStream != null)
				FStream.Close();
			Disposed= true;
		}

		/// <summary>
		/// Either branch sets StoreConfirmed, so the next batch can be read.
		/// </summary>
		public void ConfirmStoredData(bool confirm)
		{
			if(!confirm)
			{
				if(FStream != null)
					FStream.Seek(StreamPosConfirmed, SeekOrigin.Begin);
				MaxRecordTime= MaxRecordTimeConfirmed;
				EndOfFileReached= EndOfFileReachedConfirmed;
				FirstOmittedRecords= FirstOmittedRecordsConfirmed;
				BadRecords= BadRecordsConfirmed;
				TotalProcesedRecords= TotalProcesedRecordsConfirmed;
				ConfirmationFailedCount++;
				if(ConfirmationFailedCount>MaxFailedCount)
				{
					FileCorupted= true;
					DisposeAndCleanup();
				}
			}
			else
			{
				ConfirmationFailedCount= 0;
				StreamPosConfirmed= FStream.Position;
				MaxRecordTimeConfirmed= MaxRecordTime;
				EndOfFileReachedConfirmed= EndOfFileReached;
				FirstOmittedRecordsConfirmed= FirstOmittedRecords;
				BadRecordsConfirmed= BadRecords;
				TotalProcesedRecordsConfirmed= TotalProcesedRecords;
				RegistryKey masterKey= Registry.LocalMachine;
				masterKey = masterKey.CreateSubKey("Software\\LANNOBEX\\GaltaVan\\MMCFilesInfo\\"+GetSerialNumber());
				if(masterKey != null)
				{
					// The long values are stored as strings, because RegistryKey.SetValue writes
					// only Int32 as a DWORD. Init reads them back with long.Parse. Int counters
					// are stored as DWORDs and read back with a cast.
					masterKey.SetValue("MaxRecordTime", (MaxRecordTime-DateTime.MinValue).Ticks.ToString());
					masterKey = masterKey.CreateSubKey(FInfo.Name.ToUpper());
					if(masterKey != null)
					{
						masterKey.SetValue("EndOfFileReached", (EndOfFileReached)?1:0);
						masterKey.SetValue("StreamStartPosition", FStream.Position);
						masterKey.SetValue("FirstOmittedRecords", FirstOmittedRecords);
						masterKey.SetValue("BadRecords", BadRecords);
						masterKey.SetValue("TotalProcesedRecords", TotalProcesedRecords);
					}
					masterKey.Close();
				}
			}
			StoreConfirmed= true;
		}

		public bool IsStoreConfirmed()
		{
			return StoreConfirmed;
		}

		/// <summary>
		/// Returns true when the other name's date is earlier than this one's, or when the other
		/// name has none. Returns false when this name has no date.
		/// </summary>
		public bool IsOlder(FileInfo fileInfo)
		{
			DateTime tThis= GetDateFromName(FInfo.Name);
			DateTime tOther= GetDateFromName(fileInfo.Name);

			if(tThis == DateTime.MinValue)
				return false;
			else if(tOther == DateTime.MinValue)
				return true;
			else
				return (tOther < tThis);
		}

		public bool IsOlder(MMCFileMgr mmcFileMgr)
		{
			DateTime tThis= GetDateFromName(FInfo.Name);
			DateTime tOther= GetDateFromName(mmcFileMgr.FInfo.Name);

			if(tThis == DateTime.MinValue)
				return false;
			else if(tOther == DateTime.MinValue)
				return true;
			else
				return (tOther < tThis);
		}

		public bool IsDisposed()
		{
			return Disposed;
		}
		public bool IsCorrupted()
		{
			return FileCorupted;
		}
		public void SetFileCorupted()
		{
			FileCorupted= true;
		}
		/// <summary>
		/// Returns the first 12 name characters in upper case, or an empty string for shorter
		/// names.
		/// </summary>
		public string GetSerialNumber()
		{
			if(FInfo.Name.Length < 12)
				return "";
			return FInfo.Name.Substring(0,12).ToUpper();
		}
		public uint GetSerialNumberUINT()
		{
			return SerialNumber;
		}

		public string GetFileName()
		{
			return FInfo.Name.ToUpper();
		}

		public void SetMaxRecordTime(DateTime time)
		{
			MaxRecordTime= time;
		}

		/// <summary>
		/// Rejects records that are not newer than MaxRecordTime or that lie more than a day ahead
		/// of UtcNow. A record is accepted if the gap to either neighbour is within 2 s of
		/// Interval. For example, with Interval 60, a previous gap of 61 and a next gap of 300, the
		/// record is accepted and 300 becomes the candidate. If the next record's next gap is also
		/// 300, Interval becomes 300. On a fresh file the first record is rejected, and the second
		/// adopts the spacing.
		/// </summary>
		public bool CheckRecord(IFrame frame, int recIndex)
		{
			DateTime recTime= GetRecordTime(frame, recIndex);
			if(recTime <= MaxRecordTime || recTime > DateTime.UtcNow.AddDays(1))
			{
				return false;
			}
			DateTime prevTime= GetRecordTime(frame, recIndex-1);
			DateTime nextTime= GetRecordTime(frame, recIndex+1);

			// A missing neighbour gets -1000000, which can never fall within the tolerance.
			int prevDiffSec= (prevTime > DateTime.MinValue)?((int)(recTime-prevTime).TotalSeconds):-1000000;
			int nextDiffSec= (nextTime > DateTime.MinValue)?((int)(nextTime-recTime).TotalSeconds):-1000000;

			if(NewInterval>=0 && NewInterval<3600 && nextDiffSec==NewInterval)
			{
				Interval= NewInterval;
				NewInterval= -1;
				return true;
			}
			else
			{
				if(Interval != nextDiffSec)
					NewInterval= nextDiffSec;
			}
			if(Math.Abs(Interval-prevDiffSec) > IntervalTolerance && Math.Abs(Interval-nextDiffSec) > IntervalTolerance)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Rejections before any accepted record count as leading omitted. Later ones count as bad,
		/// and every record raises the total. For example, reject, reject, accept, reject gives 2
		/// omitted, 1 bad and a total of 4.
		/// </summary>
		public void AddRecordInfo(bool recordIsCorrect)
		{
			if(recordIsCorrect)
				TotalProcesedRecords++;
			else
			{
				if(TotalProcesedRecords == FirstOmittedRecords)
					FirstOmittedRecords++;
				else
					BadRecords++;
				TotalProcesedRecords++;
			}
		}

		public void GetProcessingInfo(out int omittedRecords, out int badRecords,out int totalRecords)
		{
			omittedRecords= FirstOmittedRecordsConfirmed;
			badRecords= BadRecordsConfirmed;
			totalRecords= TotalProcesedRecordsConfirmed;
		}

		/// <summary>
		/// Fires when confirmed records have grown by more than 1000 since the last firing. For
		/// example, going from 0 to 1001 returns true and remembers 1001.
		/// </summary>
		public bool IsTimeToSendProcessingInfo()
		{
			if(TotalProcesedRecordsConfirmed-LastSendedTotalRecCount > ProcessingInfoSendedCycle)
			{
				LastSendedTotalRecCount= TotalProcesedRecordsConfirmed;
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Names shorter than 32 characters, or with unparsable text, give DateTime.MinValue. The
		/// date is taken from 10 characters at index 13 with '_' turned into '-'. The time is taken
		/// from 8 characters at index 24 with '_' turned into ':'.
		/// </summary>
		public static DateTime GetDateFromName(string name)
		{
			if(name.Length < 32)
				return DateTime.MinValue; 
			DateTime dt;
			try
			{
				string dateStr= name.Substring(13, 10).Replace('_','-') + " " + name.Substring(24, 8).Replace('_',':');
				dt= DateTime.Parse(dateStr);
			}
			catch
			{
				return DateTime.MinValue;
			}
			return dt;
		}

		protected int Read(byte[] buff, int offset, int count)
		{
			if(Disposed)
				return 0;
			// Once the end was reached and the stream is at or past StartPosition, nothing more is
			// returned.
			if(EndOfFileReached && FStream.Position >= MMCHeader.StartPosition)
				return 0; //na kraj od zapens, znaci prethodnoto cteneje bilo do kraj
			int readed= FStream.Read(buff, offset, count);
			StoreConfirmed= false;
			if(readed != count) //nema dovolno podadoci za procitanje
				EndOfFileReached= true;

			// For looped files, reading wraps to just after the header when it reaches the end.
			// Bytes past StartPosition are not counted. For example, with StartPosition 1056, 64
			// bytes read at the end plus 64 after wrapping leave the position at 1088, so the
			// result is 64 + 64 - 32 = 96.
			if(!MMCHeader.IsLooped)
				return readed;

			//circular
			int readed1= 0;
			if(EndOfFileReached) //nema povekje podadoci vo ovoj ciklus
			{
				FStream.Seek(StartDataPos, SeekOrigin.Begin);
				readed1= FStream.Read(buff, offset+readed, count-readed); //vadime novi podadoci
			}
			if(EndOfFileReached && FStream.Position > MMCHeader.StartPosition)
				return readed + (readed1 - (int)(FStream.Position - MMCHeader.StartPosition));
			else
				return readed + readed1;
		}
	}
}
