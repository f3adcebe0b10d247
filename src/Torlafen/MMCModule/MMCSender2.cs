/*
 * Sends every top-level .mmc file in a folder to a server over the inherited client connection,
 * one file at a time on a worker thread. StartSendFiles loads and sorts the file list. StartJob
 * then connects, waits for authorization and launches Process, which walks the list. Each file
 * goes out as an init message with its first 1024 bytes, then data chunks of at most 64 KB, then
 * an end message; Transaction waits for each reply until ProcessMessage hands back the matching
 * one. Accepted files are then deleted or moved. The caller and the worker share mTerminated and
 * mPaused, which drive stopping and pausing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using FentaTo;

namespace Torlafen.MMCModule
{
    using Communication = FentaTo.Communication;
    using Log = FentaTo.Log;

    public class MMCSender2 : Shared.Communication3.GaltavanCliMgr
    {
        /// <summary>
        /// percent is the progress across all loaded files and filePercent is that of the current
        /// file; both are whole numbers from 0 to 100, truncated rather than rounded.
        /// </summary>
        public delegate void Progress(int percent, int filePercent);
        public delegate void EndSendFile(string fName);
        public delegate void EndProcess();
        public delegate void ErrorProcess(SendErrorCodes errCode);

        /// <summary>
        /// All four events are raised on the worker thread started in StartJob, not on the caller's
        /// thread, so handlers that touch controls run off the UI thread.
        /// </summary>
        public event Progress ProgressEvent;
        public event EndSendFile EndSendFileEvent;
        public event EndProcess EndProcessEvent;
        public event ErrorProcess ErrorProcessEvent;

        /// <summary>
        /// ProcessMessage sets this when the awaited reply arrives; because it resets itself, each
        /// Set releases one wait in Transaction.
        /// </summary>
        private AutoResetEvent TransactionAutoEvent = new AutoResetEvent(false);
        /// <summary>
        /// The reply type Transaction is waiting for; null means no reply is expected, and
        /// ProcessMessage then ignores every message.
        /// </summary>
        private Type TransactionResponseType;
        private Communication.MsgBase TransactionResponseObject;
        /// <summary>
        /// How long Transaction waits for a reply before it gives up and returns null.
        /// </summary>
        private TimeSpan mTimeOut = TimeSpan.FromSeconds(30);

        private Thread mThread;
        private List<MMCFileInfo> mFiles = new List<MMCFileInfo>();
        private string mStroredPath = "";
        private string mMovedPath = "";
        /// <summary>
        /// The sum of the sizes of all loaded files, used as the denominator for overall progress;
        /// mBytesSended counts the bytes sent in this run, header bytes included.
        /// </summary>
        private long mBytesToSend;
        private long mBytesSended;
        private int mProgress;
        private int mFileProgress;
        private long mFileBytesSended;
        /// <summary>
        /// true in delete mode and false in move mode; it decides what FileSended does with an
        /// accepted file.
        /// </summary>
        private bool mDelWhenSended;
        /// <summary>
        /// true while idle. StartJob clears it, and StopJob or the end of Process sets it again.
        /// The worker checks it before each file and before each chunk, so a stop takes effect at
        /// the next check.
        /// </summary>
        private bool mTerminated = true;
        /// <summary>
        /// SendData checks this after each acknowledged chunk; while it is set, the worker sleeps
        /// in 20 ms steps.
        /// </summary>
        private bool mPaused;
        private bool mCompress = true;
        private Compression.CompressionLZMA Compression = new Compression.CompressionLZMA();

        public MMCSender2() : base("MMCSender2")
        {}

        /// <summary>
        /// Stops and joins the worker first, then stops the inherited connection, so no transfer is
        /// still using the client when it stops.
        /// </summary>
        public override void Stop()
        {
            StopJob();

            base.Stop();
        }

        /// <summary>
        /// Move mode: accepted files are moved into movedPath, which is created here if missing. An
        /// empty repository gives ArgumentException in this overload, while the delete overload
        /// throws ReponsitoryEmptyException. LoadDirectory has already replaced the file list
        /// before that check fails.
        /// </summary>
        public void StartSendFiles(string srvAddr, int port, 
            string repositoryPath, string movedPath, bool compress)
        {
            if (!mTerminated)
                throw new ProcessAlredyStartedException();

            #region control parameters
            if (srvAddr == "" || repositoryPath == "" || movedPath == "")
                throw new ArgumentException("Server IP address or repository path are not valid.");

            if (!Directory.Exists(movedPath))
                Directory.CreateDirectory(movedPath);

            if (!LoadDirectory(repositoryPath))
                throw new ArgumentException("Repository are empty.");
            #endregion

            // Only the run counter needs resetting here, because LoadDirectory has just recomputed
            // mBytesToSend.
            mBytesSended = 0;
            mDelWhenSended = false;
            mStroredPath = repositoryPath;
            mMovedPath = movedPath;
            mCompress = compress;

            StartJob(srvAddr, port);
        }

        /// <summary>
        /// Delete mode: each file is removed once the server has accepted it. Throws if a run is
        /// already going.
        /// </summary>
        public void StartSendFiles(string srvAddr, int port, string repositoryPath, bool compress)
        {
            if (!mTerminated)
                throw new ProcessAlredyStartedException();

            #region control parameters
            if (srvAddr == "" || repositoryPath == "")
                throw new ArgumentException("Server IP address or repository path are not valid.");

            if (!LoadDirectory(repositoryPath))
                throw new ReponsitoryEmptyException();            
            #endregion

            mBytesSended = 0;
            mDelWhenSended = true;
            mStroredPath = repositoryPath;
            mCompress = compress;
            
            StartJob(srvAddr, port);
        }

        /// <summary>
        /// Takes effect only after the current chunk's reply; init and end messages are not held
        /// back by it.
        /// </summary>
        public void Pause()
        {
            mPaused = true;
        }

        public void Resume()
        {
            mPaused = false;
        }

        /// <summary>
        /// mPaused is cleared before the join so a worker parked in the pause loop can leave it and
        /// reach a mTerminated check; otherwise Join would never return. The join can still wait
        /// for a pending Transaction, up to the 30 second timeout.
        /// </summary>
        public void StopJob()
        {
            mPaused = false;

            if (!mTerminated)
            {
                mTerminated = true;
                if (mThread != null)
                {
                    mThread.Join();
                    mThread = null;
                }
            }
        }

        /// <summary>
        /// All three arguments must be non-empty. They are stored, together with the application's
        /// product version, in inherited properties of the client.
        /// </summary>
        public void SetUserAuthorizationData(string licenceKey, string login, string baseName)
        {
            if (String.IsNullOrEmpty(licenceKey) || 
                String.IsNullOrEmpty(login) || 
                String.IsNullOrEmpty(baseName))
                throw new ArgumentNullException("LicenceKey or login or baseName name are empty!");

            AppVersion = Application.ProductVersion;
            LicenceKey = licenceKey;
            Login = login;
            DBName = baseName;
        }

        /// <summary>
        /// Only .mmc files directly inside path are listed, not those in subfolders; a missing
        /// folder gives ArgumentException.
        /// </summary>
        public FileInfo[] CheckDirectory(string path)
        {
            if (!Directory.Exists(path))
                throw new ArgumentException("Repository path are not valid!");

            DirectoryInfo di = new DirectoryInfo(path);
            return di.GetFiles("*.mmc", SearchOption.TopDirectoryOnly);
        }

        #region private service methodes
        /// <summary>
        /// Connects through the inherited Start, then polls AuthorizationState every 10 ms. If the
        /// state is still NotReady after 15 seconds, or settles on anything but Ok, the connection
        /// is stopped and mTerminated is restored so a new start is allowed. AuthorizationException
        /// then carries the final state. The worker thread is started only after Ok.
        /// </summary>
        private void StartJob(string srvAddr, int port)
        {
            Host = srvAddr;
            Port = port;

            mTerminated = false;
            mPaused = false;

            Start();
            DateTime start = DateTime.UtcNow;
            while (true)
            {
                if (DateTime.UtcNow - start > TimeSpan.FromSeconds(15))
                {
                    mTerminated = true;
                    base.Stop();
                    throw new AuthorizationException(AuthorizationState);
                }
                if (AuthorizationState != Shared.Communication3.AuthorizationStatus.NotReady)
                    break;

                Thread.Sleep(10);
            }

            if (AuthorizationState != Shared.Communication3.AuthorizationStatus.Ok)
            {
                mTerminated = true;
                base.Stop();
                throw new AuthorizationException(AuthorizationState);
            }

            // Overall progress restarts at 0 so that the first change in the new run gets
            // reported.
            mProgress = 0;
            mThread = new Thread(new ThreadStart(Process));
            mThread.Start();
        }

        /// <summary>
        /// Worker thread body. If mTerminated is set when SendFiles returns, the run was stopped
        /// and UserBreak is reported; StopJob's join then clears mThread. Otherwise the run ended
        /// by itself, after the last file or after a file that failed and already raised its own
        /// error. In that case the worker marks itself idle, stops the connection and raises
        /// EndProcessEvent.
        /// </summary>
        private void Process()
        {
            SendFiles();

            if (mTerminated)
            {
                if (ErrorProcessEvent != null)
                    ErrorProcessEvent(SendErrorCodes.UserBreak);
            }
            else
            {
                mTerminated = true;
                mThread = null;

                base.Stop();

                if (EndProcessEvent != null)
                    EndProcessEvent();
            }
        }

        /// <summary>
        /// Files go out in the sorted order of mFiles. The first file that fails ends the run and
        /// later files are not sent; the final 100/100 report comes only when the loop completes.
        /// </summary>
        private void SendFiles()
        {
            foreach (MMCFileInfo item in mFiles)
            {
                if (mTerminated || !SendFile(item.FullName))
                    return;
            }

            if (ProgressEvent != null)
                ProgressEvent(100, 100);

            mProgress = 100;
            mFileProgress = 100;
        }

        /// <summary>
        /// Returns true to go on with the next file and false to end the run. The per-file counters
        /// are reset before the open, so file progress starts from zero for each file.
        /// </summary>
        private bool SendFile(string fileName)
        {
            FileStream mmcFile = null;


            #region opening file
            try
            {
                mFileProgress = 0;
                mFileBytesSended = 0;

                mmcFile = File.Open(fileName, FileMode.Open, FileAccess.Read);

                // A file of 1024 bytes or less cannot hold a header plus data, so it is reported
                // and skipped. Returning true keeps the run going, and the file is neither moved
                // nor deleted.
                if (mmcFile.Length <= 1024)
                {
                    if (ErrorProcessEvent != null)
                        ErrorProcessEvent(SendErrorCodes.MMCFileError);

                    mmcFile.Close();
                    return true;
                }
            }
            catch (Exception ex)
            {
                Log.Logs.Log(Log.Logs.LogLevel.Information, ex);

                if (ErrorProcessEvent != null)
                    ErrorProcessEvent(SendErrorCodes.InternalError);

                return false;
            }
            #endregion

            // Short-circuit order: data goes only after the server accepted the init packet, and
            // the end packet only after every chunk. The file is closed before FileSended so it
            // can be moved or deleted.
            if (SendInitPacket(mmcFile) && SendData(mmcFile) && SendEndFile(mmcFile))
            {
                mmcFile.Close();

                FileSended(fileName);

                if (EndSendFileEvent != null)
                    EndSendFileEvent(fileName);

                return true;
            }

            mmcFile.Close();
            return false;
        }

        /// <summary>
        /// Reads the first 1024 bytes as the header, which leaves the stream at offset 1024, where
        /// SendData starts. A timeout (null reply) returns false without raising any error event.
        /// </summary>
        private bool SendInitPacket(FileStream mmcFile)
        {
            Shared.Communication3.MSG_InitMMCPacket initMsg = 
                new Shared.Communication3.MSG_InitMMCPacket();

            initMsg.S_FileName = ExctractName(mmcFile.Name);
            initMsg.S_FileSize = mmcFile.Length;
            initMsg.S_Header = new byte[1024];

            #region read header of file
            try
            {
                if (mmcFile.Read(initMsg.S_Header, 0, 1024) != 1024)
                {
                    if (ErrorProcessEvent != null)
                        ErrorProcessEvent(SendErrorCodes.MMCFileError);
                    return false;
                }
            }
            catch (Exception ex)
            {
                Log.Logs.Log(Log.Logs.LogLevel.Information, ex);

                if (ErrorProcessEvent != null)
                    ErrorProcessEvent(SendErrorCodes.InternalError);

                return false;
            }
            #endregion

            Communication.MsgBase respMsg = Transaction(
                initMsg, typeof(Shared.Communication3.MSG_InitMMCReply));

            if (respMsg != null)
            {
                Shared.Communication3.MSG_InitMMCReply initReply = 
                    respMsg as Shared.Communication3.MSG_InitMMCReply;

                if (initReply != null)
                {
                    // Any status other than Ok fails the file; a status with no case below fails
                    // it without raising an event.
                    if (initReply.Status != Shared.Communication3.InitMMCStatus.Ok)
                    {                        
                        if (ErrorProcessEvent != null)
                        {
                            switch (initReply.Status)
                            {
                                case Shared.Communication3.InitMMCStatus.FileExists:
                                    {
                                        ErrorProcessEvent(SendErrorCodes.FileExists);
                                        break;
                                    }
                                case Shared.Communication3.InitMMCStatus.InternalError:
                                    {
                                        ErrorProcessEvent(SendErrorCodes.ServerError);
                                        break;
                                    }
                                case Shared.Communication3.InitMMCStatus.UnknowDevice:
                                    {
                                        ErrorProcessEvent(SendErrorCodes.UknowDevice);
                                        break;
                                    }
                                case Shared.Communication3.InitMMCStatus.WrongFileName:
                                    {
                                        ErrorProcessEvent(SendErrorCodes.ServerError);
                                        break;
                                    }
                            }
                        }

                        return false;
                    }
                }
                else
                {
                    if (ErrorProcessEvent != null)
                        ErrorProcessEvent(SendErrorCodes.TransmisionFail);

                    return false;
                }
            }
            else
                return false;

            // Example: three loaded files of 100,000 bytes give mBytesToSend = 300,000. After the
            // first header, overall progress is 1024/300000*100 = 0.34, truncated to 0, and file
            // progress is 1024/100000*100 = 1.024, truncated to 1.
            mBytesSended += 1024;
            mFileBytesSended += 1024;

            int tmpProgress = (int)(((float)mBytesSended / mBytesToSend) * 100);
            int tmpFileProgress = (int)(((float)mFileBytesSended / mmcFile.Length) * 100);

            // The event fires only when one of the truncated percentages changes, not for every
            // packet.
            if (tmpProgress != mProgress || tmpFileProgress != mFileProgress)
            {
                if (ProgressEvent != null)
                    ProgressEvent(tmpProgress, tmpFileProgress);

                mProgress = tmpProgress;
                mFileProgress = tmpFileProgress;
            }
            
            return true;
        }

        /// <summary>
        /// Sends the rest of the file from the current position in chunks of at most 65536 bytes,
        /// waiting for a reply to each. Example: a 150,000 byte file sends chunks at offsets 1024,
        /// 66560 and 132096 after its header; the last one is 150000 - 132096 = 17904 bytes long.
        /// </summary>
        private bool SendData(FileStream mmcFile)
        {
            while (mmcFile.Position < mmcFile.Length)
            {
                if (mTerminated)
                    return false;

                Shared.Communication3.MSG_DataMMCPacket dataMsg = 
                    new Shared.Communication3.MSG_DataMMCPacket();

                // The chunk's offset within the file, which tells the server where these bytes
                // belong.
                dataMsg.S_DataPos = mmcFile.Position;

                long dataLen = 65536;
                if (mmcFile.Position + dataLen > mmcFile.Length)
                    dataLen = mmcFile.Length - mmcFile.Position;

                try
                {
                    byte[] data = new byte[dataLen];

                    if (mmcFile.Read(data, 0, (int)dataLen) != dataLen)
                    {
                        if (ErrorProcessEvent != null)
                            ErrorProcessEvent(SendErrorCodes.MMCFileError);

                        return false;
                    }

                    // Each chunk is compressed on its own, and S_Compressed tells the server which
                    // form it received.
                    if (mCompress)
                        dataMsg.S_Data = Compression.Compress(data);
                    else
                        dataMsg.S_Data = data;
                    dataMsg.S_Compressed = mCompress;
                }
                catch (Exception ex)
                {
                    Log.Logs.Log(Log.Logs.LogLevel.Information, ex);

                    if (ErrorProcessEvent != null)
                        ErrorProcessEvent(SendErrorCodes.InternalError);

                    return false;
                }

                // The uncompressed length, which differs from the length of S_Data when
                // compression is on.
                dataMsg.S_DataLen = (int)dataLen;

                Communication.MsgBase respMsg = Transaction(
                    dataMsg, typeof(Shared.Communication3.MSG_DataMMCReply));

                if (respMsg != null)
                {
                    Shared.Communication3.MSG_DataMMCReply dataReply = 
                        respMsg as Shared.Communication3.MSG_DataMMCReply;

                    if (dataReply != null)
                    {
                        if (dataReply.Status != Shared.Communication3.DataMMCStatus.Ok)
                        {
                            if (dataReply.Status == Shared.Communication3.DataMMCStatus.FileError)
                            {
                                if (ErrorProcessEvent != null)
                                    ErrorProcessEvent(SendErrorCodes.DataFileError);
                            }
                            else
                            {
                                if (ErrorProcessEvent != null)
                                    ErrorProcessEvent(SendErrorCodes.ServerError);
                            }

                            return false;
                        }
                    }
                    else
                    {
                        if (ErrorProcessEvent != null)
                            ErrorProcessEvent(SendErrorCodes.TransmisionFail);

                        return false;
                    }
                }
                else
                    return false;

                // Progress counts raw file bytes, not the compressed bytes actually sent.
                mBytesSended += dataLen;
                mFileBytesSended += dataLen;

                int tmpProgress = (int)(((float)mBytesSended / mBytesToSend) * 100);
                int tmpFileProgress = (int)(((float)mFileBytesSended / mmcFile.Length) * 100);

                if (tmpProgress != mProgress || tmpFileProgress != mFileProgress)
                {
                    if (ProgressEvent != null)
                        ProgressEvent(tmpProgress, tmpFileProgress);

                    mProgress = tmpProgress;
                    mFileProgress = tmpFileProgress;
                }

                // Pause is honoured only here, after a chunk has been acknowledged; StopJob clears
                // mPaused so this loop ends on a stop.
                while (mPaused)
                    Thread.Sleep(20);

                Thread.Sleep(5);
            }

            return true;
        }

        /// <summary>
        /// Sends the full file size; only an Ok reply counts as the server accepting the file.
        /// FinishError maps to AcceptError, any other failure status to ServerError, and a timeout
        /// fails without an event.
        /// </summary>
        private bool SendEndFile(FileStream mmcFile)
        {
            Shared.Communication3.MSG_EndMMCPacket endMsg = 
                new Shared.Communication3.MSG_EndMMCPacket();

            endMsg.S_FileSize = mmcFile.Length;

            Communication.MsgBase respMsg = Transaction(
                endMsg, typeof(Shared.Communication3.MSG_EndMMCReply));

            if (respMsg != null)
            {
                Shared.Communication3.MSG_EndMMCReply endReply = 
                    respMsg as Shared.Communication3.MSG_EndMMCReply;

                if (endReply != null)
                {
                    if (endReply.Status != Shared.Communication3.EndMMCStatus.Ok)
                    {
                        if (endReply.Status == Shared.Communication3.EndMMCStatus.FinishError)
                        {
                            if (ErrorProcessEvent != null)
                                ErrorProcessEvent(SendErrorCodes.AcceptError);
                        }
                        else
                        {
                            if (ErrorProcessEvent != null)
                                ErrorProcessEvent(SendErrorCodes.ServerError);
                        }

                        return false;
                    }
                }
                else
                {
                    if (ErrorProcessEvent != null)
                        ErrorProcessEvent(SendErrorCodes.TransmisionFail);
                    
                    return false;
                }
            }
            else
                return false;

            return true;
        }

        /// <summary>
        /// Turns the message flow into a blocking request and reply: it records the expected reply
        /// type, sends the request, then waits up to mTimeOut. The type is set before SendMsg so a
        /// reply that arrives at once is still matched. On timeout the type is cleared, so
        /// ProcessMessage ignores a late reply, and null is returned.
        /// </summary>
        private Communication.MsgBase Transaction(Communication.MsgBase msgRequest, Type responseMsgType)
        {
            TransactionResponseType = responseMsgType;
            TransactionResponseObject = null;
            SendMsg(msgRequest);

            if (TransactionAutoEvent.WaitOne(mTimeOut, false))
                return TransactionResponseObject;
            else
            {
                TransactionResponseType = null;
                return null;
            }
        }

        /// <summary>
        /// Only a message whose runtime type exactly equals the awaited type is taken, so derived
        /// types do not match. The type is cleared before the hand-off, so a duplicate reply is
        /// ignored. All other messages are dropped.
        /// </summary>
        protected override void ProcessMessage(Communication.MsgBase msg, Communication.CommClient cc)
        {
            if (TransactionResponseType != null && msg.GetType() == TransactionResponseType)
            {
                TransactionResponseType = null;

                TransactionResponseObject = msg;
                TransactionAutoEvent.Set();
            }
        }       

        /// <summary>
        /// Keeps the text after the last folder separator up to the last dot, e.g. "C:\d\A1.mmc"
        /// gives "A1".
        /// </summary>
        private string ExctractName(string fileName)
        {
            string tmpName = fileName;
            // With no separator, LastIndexOf returns -1 and Remove(0, 0) keeps the whole name.
            int pos = tmpName.LastIndexOf(Path.DirectorySeparatorChar);
            string tmpName2 = tmpName.Remove(0, pos + 1);
            pos = tmpName2.LastIndexOf('.');
            return tmpName2.Substring(0, pos);
        }

        /// <summary>
        /// Rebuilds mFiles and mBytesToSend from the folder. Both are cleared even when the folder
        /// holds no .mmc files, and false is returned in that case.
        /// </summary>
        private bool LoadDirectory(string path)
        {
            FileInfo[] files = CheckDirectory(path);

            mFiles.Clear();
            mBytesToSend = 0;

            foreach (FileInfo fileInfo in files)
            {
                MMCFileInfo tmpMMCInfo = new MMCFileInfo();

                tmpMMCInfo.FullName = fileInfo.FullName;
                tmpMMCInfo.Name = fileInfo.Name;
                tmpMMCInfo.Size = fileInfo.Length;
                tmpMMCInfo.CreateTime = fileInfo.CreationTime;
                mFiles.Add(tmpMMCInfo);

                mBytesToSend += tmpMMCInfo.Size;
            }

            // Sorted by MMCFileInfo.CompareTo, first on full path and then on creation time;
            // within one folder this amounts to name order.
            mFiles.Sort();

            return mFiles.Count != 0;
        }

        /// <summary>
        /// Runs only after the server accepted the file. A failed delete or move is reported but
        /// does not end the run, since SendFile still returns true.
        /// </summary>
        private void FileSended(string fileName)
        {
            if (mDelWhenSended)
            {
                try
                {
                    File.Delete(fileName);
                }
                catch (Exception ex)
                {
                    Log.Logs.Log(Log.Logs.LogLevel.Information, ex);

                    if (ErrorProcessEvent != null)
                        ErrorProcessEvent(SendErrorCodes.DeleteFileError);
                }
            }
            else
            {
                try
                {
                    string tmpFile = String.Format(@"{0}\{1}.mmc", 
                        mMovedPath, ExctractName(fileName));

                    // If the target name is already taken, the current tick count is appended, so
                    // A1.mmc becomes A1_<ticks>.mmc and the file already there is not overwritten.
                    if (File.Exists(tmpFile))
                        tmpFile = String.Format(@"{0}\{1}_{2}.mmc", 
                            mMovedPath, ExctractName(fileName), DateTime.Now.Ticks);

                    File.Move(fileName, tmpFile);
                }
                catch (Exception ex)
                {
                    Log.Logs.Log(Log.Logs.LogLevel.Information, ex);

                    if (ErrorProcessEvent != null)
                        ErrorProcessEvent(SendErrorCodes.MoveFileError);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// A snapshot of one repository file taken by LoadDirectory; only FullName and CreateTime take
    /// part in the ordering.
    /// </summary>
    class MMCFileInfo : IComparable
    {
        public string FullName;
        public long Size;
        public string Name;
        public DateTime CreateTime;

        public MMCFileInfo()
        {}

        /// <summary>
        /// Orders by full path using culture-sensitive string comparison, and breaks ties on
        /// creation time.
        /// </summary>
        public int CompareTo(object obj)
        {
            MMCFileInfo mmcInfo = obj as MMCFileInfo;
            int result = FullName.CompareTo(mmcInfo.FullName);
            
            if (result != 0)
                return result;

            return CreateTime.CompareTo(mmcInfo.CreateTime);
        }
    }
}
