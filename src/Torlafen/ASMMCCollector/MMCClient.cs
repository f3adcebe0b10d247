/*
 * Server side of one client connection that receives a file upload and turns each incoming packet
 * into at most one reply. A session runs in order: RSA key exchange, a HelloNew packet checked for
 * app version and licence, an MMCInit packet carrying a 1024-byte device header, MMCData chunks
 * written at consecutive positions, and an MMCEnd packet that renames the finished file from .tmp
 * to .mmc. After that, the Sender module is notified. The session state lives in mStatus, which
 * handlers move to Authorized or FailDisconected, and in mMMCFile, which is open only while an
 * upload is in progress. When a handler sets FailDisconected, the partial temp file is deleted.
 * StoredPath and MsgModules are set from outside before packets arrive.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using Torlafen.CliSrvComm;
using Torlafen.SrvTools;
using static Torlafen.SrvTools.LogMgr;
using Torlafen.Log;
using Torlafen.DataTypes;
using Torlafen.SharedObj.RPK;
using Torlafen.SharedObj.EyeTekOffline;

namespace Torlafen.ASMMCCollector
{
	class MMCClient : NetPacketMngrThread
	{
		private string mStoredPath;
		private string mClientID;
		private string mLicenseID;
		private string mLogin;
		private string mBaseName;
		/// <summary>
		/// Open temp file from a successful Init until End or a failure; Data and End treat null as
		/// "no upload in progress".
		/// </summary>
		private FileStream mMMCFile;
		private IMsgManager mMsgModules;
		private ILicenceMngr mLicenceMngr;
		private DeviceType mProcessDevType;

		/// <summary>
		/// Total size declared by Init, header included; Data rejects chunks that would pass it and
		/// End demands an exact match.
		/// </summary>
		private long mMMCFileSize;

		private int mFilesReceived;
		private long mBytesReceived;
		private long mBytesSended;
		private long mAllFilesSize;

		/// <summary>
		/// One queue shared by every instance and guarded by ExtQueueLocker.
		/// </summary>
		private static readonly Queue<ExternalPacket> ExternalPacketQueue = new Queue<ExternalPacket>();
		static private Object ExtQueueLocker = new Object();

		public MMCClient(ILicenceMngr licenceMngr)
		{
			mMsgModules = null;
			mLicenceMngr = licenceMngr;

			mStoredPath = "";
			mMMCFile = null;

			mMMCFileSize = 0;
			mClientID = "";
			mLogin = "";
			mLicenseID = "";
			mBaseName = "";
			mProcessDevType = DeviceType.Undefined;

			mFilesReceived = 0;
			mBytesReceived = 0;
			mBytesSended = 0;
			mAllFilesSize = 0;

			Log = LogBridge.GetLogObject();
		}

		/// <summary>
		/// Deletes a half-written temp file if the connection is torn down mid-upload.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
			if(mMMCFile != null)
				CloseAndDeleteTmpFile();
		}

		protected static void AddToExternalQueue(ExternalPacket packet)
		{
			lock (ExtQueueLocker)
			{
				ExternalPacketQueue.Enqueue(packet);
			}
		}

		/// <summary>
		/// Returns null when the queue is empty, otherwise the oldest queued packet.
		/// </summary>
		public static ExternalPacket GetPacketFromExternalQueue()
		{
			if (ExternalPacketQueue.Count <= 0)
				return null;

			ExternalPacket packet;

			lock (ExtQueueLocker)
			{
				packet = ExternalPacketQueue.Dequeue();
			}

			return packet;
		}

		/// <summary>
		/// Runs one receive/reply cycle per call; any exception marks the connection
		/// FailDisconected, with a closed connection logged as a warning and anything else as an
		/// error.
		/// </summary>
		protected override void ProcessFromThread()
		{
			try
			{
				NetPacket pack = Process();
			}
			catch (ConnCloseException ex)
			{
				mStatus = Status.FailDisconected;
				LogMgr.Log(LogMgr.LogLevel.Warning, ex.Message);
			}
			catch (Exception ex)		// type register  inne bledy (argumenty)
			{
				mStatus = Status.FailDisconected;
				LogMgr.Log(LogMgr.LogLevel.Error, ex);
			}
		}

		/// <summary>
		/// Returns the received packet, or null if none arrived; the reply is sent first, and
		/// encryption is switched on right after a reply goes out while the channel is still
		/// unencrypted, such as the symmetric key reply.
		/// </summary>
		public NetPacket Process()
		{
			NetPacket packIn = ReceivePacket();

			if (packIn != null)
			{
				NetPacket packOut = ProcessPacket(packIn);

				if (packOut != null)
				{
					// A failed send throws, which ProcessFromThread turns into a disconnect.
					if (!SendPacket(packOut))
						throw new SendReplyException();

					if (!IsDataEncrypted)
						StartEncrypt();
				}
			}
			return packIn;
		}

		NetPacket ProcessPacket(NetPacket packet)
		{
			NetPacket retPacket = null;

			switch (packet.Type)
			{
				case PacketType.RSAPublicKey:
					retPacket = ProcessRSAPublicKey(packet);
					break;
				case PacketType.HelloNew:
					retPacket = ProcessHelloNew(packet);
					break;
				case PacketType.MMCInit:
					retPacket = ProcessInit(packet);
					break;
				case PacketType.MMCData:
					retPacket = ProcessData(packet);
					break;
				case PacketType.MMCEnd:
					retPacket = ProcessEnd(packet);
					break;
				// Gets no reply, since retPacket stays null, and is logged only once per client.
				case PacketType.UnknownData:
				{
					if (!UnknownDataReceived)
					   {
						 LogMgr.Log(LogMgr.LogLevel.Debug, "Unknown data packed received from {0}. [This log will be off for this client]", RemoteAddr);
						   UnknownDataReceived = true;
					   }
				}
				break;
				default:
					throw new UknowPacketException(String.Format("Receive not suported data packet: {0}!", packet.Type));
			}
			// Any handler that failed the session has its temp file removed here, before the reply
			// is sent.
			if (mStatus == Status.FailDisconected)
				CloseAndDeleteTmpFile();
			return retPacket;
		}

		/// <summary>
		/// Makes fresh symmetric keys and returns them encrypted with the client's RSA public key.
		/// </summary>
		NetPacket ProcessRSAPublicKey(NetPacket packet)
		{
			RSAPublicKeyPacket pack = packet as RSAPublicKeyPacket;
			CreateSimmetricKeys();
			byte[] Key, IV;

			EncryptKeys(pack.RSAPublicKey, out Key, out IV);

			SymmetricKeyPacket reply = new SymmetricKeyPacket();
			reply.IV = IV;
			reply.Key = Key;

			return reply;
		}

		NetPacket ProcessHelloNew(NetPacket packet)
		{
			if (mStatus == Status.Authorized)
				throw new UnexceptedPacketException(String.Format("This client {0} was authorized early.", RemoteAddr));

			HelloPacketNew pack = packet as HelloPacketNew;
			HelloReplyNew reply = new HelloReplyNew();

			reply.Version = ModuleBase.ServerVersion;

			int ver;
			// The build number is the text after the last dot; for example "1.2.165" passes and
			// "1.2.159" fails. With no dot, ind is -1, so the whole string is taken, but the ind
			// check rejects it anyway.
			int ind = pack.AppVersion.LastIndexOf('.');
			String verStr = pack.AppVersion.Substring(ind + 1);

			if (ind == -1 || 
				!Int32.TryParse(verStr, out ver) ||
				ver < 160)
			{
				LogMgr.Log(LogMgr.LogLevel.Debug, "MMCSrv: Client version {0}:{1}:{2} fail", pack.DBName, pack.Login, pack.AppVersion);

				reply.Status = AuthorizationStatus.InvalidVersion;
				mStatus = Status.FailDisconected;
				return reply;
			}

			// Also fills mClientID and mLicenseID, which later appear in logs and properties.
			AuthorizationStatus status = mLicenceMngr.TestLicenceKeyDiag(pack.LicenceKey, ModuleType.MMCCollector,
				pack.DBName, out mClientID, out mLicenseID);

			if (status != AuthorizationStatus.Authorized)
			{
				LogMgr.Log(LogMgr.LogLevel.Debug, "MMCSrv: Authorization client {0}:{1}:{2} fail: {3}", pack.DBName, pack.Login, pack.AppVersion, status);

				reply.Status = status;
				mStatus = Status.FailDisconected;
				return reply;
			}

			LogMgr.Log(LogMgr.LogLevel.Debug, "MMCSrv: Authorization client {0}, License: {1}-{2}, Ver: {3} OK", pack.Login, mClientID,
					mLicenseID, pack.AppVersion);

			reply.Status = AuthorizationStatus.Authorized;
			mStatus = Status.Authorized;
			// Base name and login are passed on in the Sender notification after a completed
			// upload.
			mBaseName = pack.DBName;
			mLogin = pack.Login;

			return reply;
		}

		NetPacket ProcessInit(NetPacket packet)
		{
			if (mStatus != Status.Authorized)
				throw new UnexceptedPacketException(String.Format("Waiting for HelloPacket from {0}", RemoteAddr));

			InitMMCPacket pack = packet as InitMMCPacket;
			InitMMCReply reply = new InitMMCReply();

			if (pack.FileName == "")
			{
				reply.Status = InitMMCStatus.WrongData;
				LogMgr.Log(LogMgr.LogLevel.Information, "MMCSrv: InitMMC packet fail from {0}", RemoteAddr);
				mStatus = Status.FailDisconected;
				return reply;
			}

			// The header must be exactly 1024 bytes and the file strictly larger, so FileSize 1024
			// is rejected and 1025 is accepted.
			if (pack.Header.Length != 1024 || pack.FileSize <= 1024)
			{
				LogMgr.Log(LogMgr.LogLevel.Information, "MMCSrv: InitMMC packet fail from {0}", RemoteAddr);
				reply.Status = InitMMCStatus.WrongData;
				mStatus = Status.FailDisconected;
				return reply;
			}

			string serNum;
			// The serial number parsed from the header becomes the storage subdirectory.
			if (!TestDevice(pack.Header, out serNum))
			{
				LogMgr.Log(LogMgr.LogLevel.Information, "MMCSrv: InitMMC packet fail from {0}", RemoteAddr);
				reply.Status = InitMMCStatus.InvalidDeviceType;
				mStatus = Status.FailDisconected;
				return reply;
			}

			if (!CreateMMCFile(pack, serNum, ref reply))
			{
				mStatus = Status.FailDisconected;
				return reply;
			}

			try
			{
				// The header becomes the first 1024 bytes, so the write position starts at 1024,
				// and the first Data packet's DataPos must equal that.
				mMMCFile.Write(pack.Header, 0, pack.Header.Length);
				mMMCFileSize = pack.FileSize;
				
				LogMgr.Log(LogMgr.LogLevel.Warning, "MMCSrv: Nowy plik MMC: {0} from: {1}/{2}", serNum, mClientID, mLogin);
			}
			catch (Exception ex)
			{
				mStatus = Status.FailDisconected;
				reply.Status = InitMMCStatus.FileWrite;
				LogMgr.Log(LogMgr.LogLevel.Error, ex);
			}

			// Counters grow even when the header write failed.
			mBytesReceived += pack.Header.Length;
			mAllFilesSize += pack.Header.Length;

			return reply;
		}

		NetPacket ProcessData(NetPacket packet)
		{
			if (mStatus != Status.Authorized)
				throw new UnexceptedPacketException(String.Format("Waiting for HelloPacket from {0}", RemoteAddr));

			if (mMMCFile == null)
				throw new UnexceptedPacketException(String.Format("Waiting for InitMMCPacket from {0}.", RemoteAddr));

			DataMMCPacket pack = packet as DataMMCPacket;
			DataMMCReply reply = new DataMMCReply();

			// Chunks must arrive in order with no gaps; after the header, a chunk at DataPos 1024
			// with DataLen 4096 means the next must start at 5120.
			if (mMMCFile.Position != pack.DataPos)
			{
				mStatus = Status.FailDisconected;
				reply.Status = DataMMCStatus.WrongData;
				LogMgr.Log(LogMgr.LogLevel.Information, "MMCSrv: Błąd pakietu danych dla {0}/{1}", mClientID, mLogin);
				return reply;
			}

			// A chunk that would run past the size declared in Init is rejected.
			if (mMMCFile.Position + pack.DataLen > mMMCFileSize)
			{
				mStatus = Status.FailDisconected;
				reply.Status = DataMMCStatus.WrongData;
				LogMgr.Log(LogMgr.LogLevel.Information, "MMCSrv: Błąd pakietu danych dla {0}/{1}", mClientID, mLogin);
				return reply;
			}

			if (pack.Data == null)
			{
				mStatus = Status.FailDisconected;
				reply.Status = DataMMCStatus.WrongData;
				LogMgr.Log(LogMgr.LogLevel.Information, "MMCSrv: Błąd pakietu danych dla {0}/{1}", mClientID, mLogin);
				return reply;
			}

			byte[] data;
			try
			{
				// DataLen is the uncompressed length, so it is checked only after LZMA
				// decompression.
				if (pack.Compressed)
					data = new Torlafen.Compression.CompressionLZMA().Decompress(pack.Data);
				else
					data = pack.Data;

				if (data.Length != pack.DataLen)
				{
					mStatus = Status.FailDisconected;
					reply.Status = DataMMCStatus.WrongData;
					return reply;
				}

				mMMCFile.Write(data, 0, data.Length);
			}
			catch (Exception ex)
			{
				mStatus = Status.FailDisconected;
				reply.Status = DataMMCStatus.WrongWrite;
				LogMgr.Log(LogMgr.LogLevel.Error, ex);
			}

			// BytesReceived counts bytes as sent, possibly compressed, while AllFilesSize counts
			// the uncompressed bytes written.
			mBytesReceived += pack.Data.Length;
			mAllFilesSize += pack.DataLen;

			return reply;
		}

		NetPacket ProcessEnd(NetPacket packet)
		{
			if (mStatus != Status.Authorized)
				throw new UnexceptedPacketException(String.Format("Waiting for HelloPacket from {0}", RemoteAddr));

			if (mMMCFile == null)
				throw new UnexceptedPacketException(String.Format("No MMC file received from {0}", RemoteAddr));

			EndMMCPacket pack = packet as EndMMCPacket;
			EndMMCReply reply = new EndMMCReply();

			// The size in End must match both the size declared in Init and the bytes actually
			// written.
			if (pack.FileSize != mMMCFileSize || pack.FileSize != mMMCFile.Position)
			{
				mStatus = Status.FailDisconected;
				reply.Status = EndMMCStatus.WrongData;
				LogMgr.Log(LogMgr.LogLevel.Information, "MMCSrv: Błąd pakietu danych. Plik niekompletny. Sender: {0}/{1}", mClientID, mLogin);
				return reply;
			}

			try
			{
				string oldFileName = mMMCFile.Name;

				// The stream is cleared before the rename, so if Move fails, CloseAndDeleteTmpFile
				// returns early and the .tmp file stays on disk.
				mMMCFile.Close();
				mMMCFile = null;
				string newFileName = oldFileName;
				newFileName = newFileName.Replace(".tmp", ".mmc");
				File.Move(oldFileName, newFileName);

				DispatchMessage(newFileName, pack.FileSize);
				mFilesReceived++;
			}
			catch(Exception ex)
			{
				mStatus = Status.FailDisconected;
				LogMgr.Log(LogMgr.LogLevel.Error, ex);
				reply.Status = EndMMCStatus.WrongRename;
				return reply;
			}
			
			return reply;
		}

		/// <summary>
		/// Notifies Sender modules with the base name, login, bare file name and size; errors are
		/// only logged, so the upload still counts as received.
		/// </summary>
		void DispatchMessage(string fName, long fileSize)
		{
			try
			{
				LogMgr.Log(LogMgr.LogLevel.Information, "MMCSrv: Plik kompletny {0}", fName);

				string tmpFullFileName = Path.GetFileName(fName);

				mMsgModules.SendToModuleType(ModuleType.Sender,
					Msg.NewUploadFileNotify,
					mBaseName, mLogin, tmpFullFileName, fileSize);
			}
			catch (Exception ex)
			{
				LogMgr.Log(LogMgr.LogLevel.Error, ex);
			}
		}

		/// <summary>
		/// Tries the EyeTek header format first, then RPK; the first that parses sets serNum and
		/// mProcessDevType. Otherwise serNum is empty and false is returned.
		/// </summary>
		bool TestDevice(byte[] headerBuff, out string serNum)
		{
			try
			{
				EyeTekMMCHeader ethX1 = new EyeTekMMCHeader();

				if (ethX1.SetHeaderBuff(headerBuff) && ethX1.Parse())
				{
					serNum = ethX1.SerialNumberFull;
					mProcessDevType = ethX1.DevType;
					return true;
				}

				RPKMMCHeader rpkMMC = new RPKMMCHeader();
				if (rpkMMC.SetHeaderBuff(headerBuff) && rpkMMC.Parse())
				{
					serNum = rpkMMC.SerialNumberFull;
					mProcessDevType = rpkMMC.DevType;
					return true;
				}

				mProcessDevType = DeviceType.Undefined;
			}
			catch (Exception ex)
			{
				LogMgr.Log(LogMgr.LogLevel.Error, ex);
				serNum = "";
				return false;
			}
			serNum = "";
			return false;
		}

		bool CreateMMCFile(InitMMCPacket init, string serNum, ref InitMMCReply reply)
		{
			// Rejects ".", "..", and names with separators or invalid characters, so serial and
			// name each stay a single path component.
			if (!HasNoPathParts(serNum) || !HasNoPathParts(init.FileName))
			{
				reply.Status = InitMMCStatus.WrongData;
				LogMgr.Log(LogMgr.LogLevel.Information, "MMCSrv: InitMMC packet fail from {0}", RemoteAddr);
				return false;
			}

			try
			{
				// Layout is StoredPath\serial\name, with backslash separators.
				string storePath = String.Format( "{0}\\{1}", mStoredPath, serNum);

				if (!Directory.Exists(storePath))
				{
					Directory.CreateDirectory(storePath);
				}

				string fileName = String.Format("{0}\\{1}\\{2}.mmc", mStoredPath, serNum, init.FileName);

				// An existing finished .mmc blocks the upload, while a leftover .tmp is only
				// logged and then overwritten by FileMode.Create.
				if (File.Exists(fileName))
				{
					reply.Status = InitMMCStatus.FileExists;
					LogMgr.Log(LogMgr.LogLevel.Event, "MMCSrv: File {0} exists!", init.FileName);
					return false;
				}

				fileName = String.Format("{0}\\{1}\\{2}.tmp", mStoredPath, serNum, init.FileName);

				if (File.Exists(fileName))
				{
					LogMgr.Log(LogMgr.LogLevel.Event, "MMCSrv: Temp file {0} exists!", init.FileName);
				}

				mMMCFile = File.Open(fileName, FileMode.Create, FileAccess.Write);
			}
			catch (Exception ex)
			{
				reply.Status = InitMMCStatus.FileWrite;
				LogMgr.Log(LogMgr.LogLevel.Error, ex);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Null or empty counts as having no path parts and returns true.
		/// </summary>
		private static bool HasNoPathParts(string name)
		{
			if (String.IsNullOrEmpty(name))
				return true;

			return name != "." && name != ".." && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
		}

		/// <summary>
		/// If Close or Delete throws, the error is logged and mMMCFile is left set.
		/// </summary>
		void CloseAndDeleteTmpFile()
		{
			if (mMMCFile == null)
				return;

			try
			{
				string fileName = mMMCFile.Name;
				mMMCFile.Close();
				File.Delete(fileName);
				mMMCFile = null;
			}
			catch (Exception ex)
			{
				LogMgr.Log(LogMgr.LogLevel.Error, ex);
			}
		}

		#region Properties

		public string StoredPath
		{
			get
			{
				return mStoredPath;
			}
			// Creates the directory if it is missing, so uploads can make subfolders under it.
			set
			{
				if (!Directory.Exists(value))
					Directory.CreateDirectory(value);

				mStoredPath = value;
			}
		}

		public IMsgManager MsgModules
		{
			get
			{
				return mMsgModules;
			}
			set
			{
				mMsgModules = value;
			}
		}

		public string ClientID
		{
			get
			{
				return mClientID;
			}
		}

		public string LicenseID
		{
			get
			{
				return mLicenseID;
			}
		}

		public int FilesReceived
		{
			get
			{
				return mFilesReceived;
			}
		}

		public long BytesReceived
		{
			get
			{
				return mBytesReceived;
			}
		}

		public long BytesSended
		{
			get
			{
				return mBytesSended;
			}
		}

		public long AllFilesSize
		{
			get
			{
				return mAllFilesSize;
			}
		}
		#endregion
	}
}
