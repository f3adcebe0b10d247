/*
 * Copies the raw contents of a removable memory card into a .mmc file and then re-formats the
 * card. It also offers utilities that list cards, format a card, or write a .mmc file back to a
 * card. StartReadFile starts a worker thread that runs Process, then ReadFromDisk, then
 * ReadFromRemovableDisk. That path detects an EyeTek or RPK header with CheckDeviceType, copies
 * blocks with ReadMMCData and CheckMMCData, finishes the file with UpdateMMCFileHeader and
 * RenameMMCFile, and wipes the card with ResetMMCData. Outcomes of a run reach the caller only
 * through the four events, raised on the worker thread. The shared fields act as per-run state,
 * with mTerminated serving both as the "no job running" flag and as the stop request that every
 * public utility checks before touching a card.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32.SafeHandles;
using FentaTo.Log;
using Torlafen.SharedObj;
using Torlafen.SharedObj.EyeTekOffline;
using Torlafen.SharedObj.RPK;
using Torlafen.DataTypes;

namespace Torlafen.MMCModule
{
    /// <summary>
    /// One instance runs at most one read job at a time. Event handlers are invoked on the worker
    /// thread, not on the thread that called StartReadFile.
    /// </summary>
    public class MemoryCardManager
    {
        #region Delegates

        /// <summary>
        /// The argument is a sector count. While reading, it is the running total in mSectorReaded.
        /// During an EyeTek wipe, it is the number of sectors written from the start of the card.
        /// </summary>
        public delegate void Progress(long sectors);
        public delegate void EndProcess();
        /// <summary>
        /// Raised with a ReadErrorCodes value. After a user stop, Process raises it once more with
        /// UserBreak, so a handler may see two codes for one run.
        /// </summary>
        public delegate void ErrorProcess(ReadErrorCodes errCode);
        /// <summary>
        /// Raised only by ResetEyeTekMMCData, just before it starts overwriting the card; RPK
        /// resets do not raise it.
        /// </summary>
        public delegate void DeletingProcessStart();

        #endregion

        #region Constants

        /// <summary>
        /// Size in bytes of the header at the start of both the card and the .mmc file; record data
        /// begins at this offset. Sector size must divide it, and as a value of
        /// mOldestRecordPosition it means "no wrap found".
        /// </summary>
        private const int HeaderLen = 1024;

        #endregion

        #region Class fields

        /// <summary>
        /// Worker running Process; null while idle.
        /// </summary>
        private Thread mThread;
        
        /// <summary>
        /// Folder that receives the .tmp, .mmc and .vdt files; set by StartReadFile.
        /// </summary>
        private string mStroredPath;
        /// <summary>
        /// Progress counter reported to ProgressEvent: header sectors added by CheckDeviceType plus
        /// data sectors written by ReadMMCData. Reset to zero by StartReadFile.
        /// </summary>
        private long mSectorReaded;
        /// <summary>
        /// Sector size taken from the drive geometry by GetDriveInfo and ReadFromRemovableDisk.
        /// CheckDeviceType and ReadMMCData divide by it, so it must be set before they run.
        /// </summary>
        private int mBytesPerSector;
        /// <summary>
        /// True while idle or once a stop was requested, false while the worker runs. StopJob and
        /// Process set it to true; StartReadFile clears it.
        /// </summary>
        private bool mTerminated;
        /// <summary>
        /// Time of the first valid record found on the card; it names the output file. Null until a
        /// nonzero timestamp is seen, and defaulted in RenameMMCFile if none is found.
        /// </summary>
        private DateTime? mFirstRecord;
        /// <summary>
        /// Absolute byte offset on the card of the first RPK record older than mFirstRecord. It
        /// stays HeaderLen when no such record exists and is stored in the file header by
        /// UpdateMMCFileHeader.
        /// </summary>
        private long mOldestRecordPosition;

        /// <summary>
        /// Letter of the card being read; '\0' when no job is active.
        /// </summary>
        private char mActiveDriveLetter;
        /// <summary>
        /// Polled by ReadMMCData between blocks; while true the worker sleeps in 20 ms steps.
        /// </summary>
        private bool mPaused;

        #endregion

        #region Events

        public event Progress ProgressEvent;
        public event EndProcess EndProcessEvent;
        public event ErrorProcess ErrorProcessEvent;
        public event DeletingProcessStart DeletingStartEvent;

        #endregion

        #region Constructors

        /// <summary>
        /// Konstruktor domyślny.
        /// </summary>
        public MemoryCardManager()
            : base()
        {
            // Idle defaults: mTerminated starts true so the first StartReadFile and the card
            // utilities are allowed, and mOldestRecordPosition starts at the "no wrap" value.
            mThread = null;
            mStroredPath = "";
            mTerminated = true;
            mSectorReaded = 0;
            mFirstRecord = null;
            mActiveDriveLetter = '\0';
            mBytesPerSector = 0;
            mOldestRecordPosition = HeaderLen;
            mPaused = false;
        }

        #endregion

        #region IDispose implementation

        /// <summary>
        /// Stops a running job and blocks until its worker ends; virtual so a derived class can add
        /// its own cleanup.
        /// </summary>
        public virtual void Dispose()
        {
            StopJob();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Metoda odczytuje dane z karty.
        /// </summary>
        /// <param name="driveLetter">Litera napędu.</param>
        public void StartReadFile(char driveLetter, string storedPath)
        {
            // Refuses a second job while the worker is still running.
            if (!mTerminated)
            {
                throw new ProcessAlredyStartedException();
            }

            // Only the empty string is rejected. A missing folder is created so that CreateMMCFile
            // can later open its .tmp file there.
            if (storedPath == "")
            {
                throw new ArgumentException("Repository path are not valid.");
            }

            if (!Directory.Exists(storedPath))
            {
                Directory.CreateDirectory(storedPath);
            }

            // Per-run state is reset before the thread starts because the worker reads these
            // fields. mFirstRecord is reset later, in ReadFromRemovableDisk.
            mStroredPath = storedPath;
            mActiveDriveLetter = driveLetter;
            mOldestRecordPosition = HeaderLen;
            mSectorReaded = 0;
            // Must be false before Start, otherwise ReadMMCData's loop would end at once and the
            // run would be reported as a user break.
            mTerminated = false;
            mPaused = false;
            // Returns immediately; the result arrives only through EndProcessEvent or
            // ErrorProcessEvent.
            mThread = new Thread(new ThreadStart(Process));
            mThread.Start();
        }

        /// <summary>
        /// Metoda ustawia mechanizm w stan wstrzymania.
        /// </summary>
        public void Pause()
        {
            // Takes effect only at ReadMMCData's pause check after a block; header parsing,
            // renaming and card reset are not paused.
            mPaused = true;
        }

        /// <summary>
        /// Metoda wznawia mechanizm po jego wstrzymaniu.
        /// </summary>
        public void Resume()
        {
            // Lets ReadMMCData leave its sleep loop and read the next block.
            mPaused = false;
        }

        /// <summary>
        /// Metoda zatrzymuje odczyt danych z karty.
        /// </summary>
        public void StopJob()
        {
            // Pause is cleared first because the pause loop in ReadMMCData does not check
            // mTerminated; a paused worker would otherwise never end and Join would wait forever.
            mPaused = false;
            if (!mTerminated)
            {
                // ReadMMCData sees this at its next loop test and returns false, the .tmp file is
                // deleted, and Process raises UserBreak.
                mTerminated = true;

                if (mThread != null)
                {
                    // Blocks the caller until Process returns. Because events run on the worker
                    // thread, calling StopJob from an event handler would make the thread wait on
                    // itself.
                    mThread.Join();
                    mThread = null;
                }
            }
        }

        /// <summary>
        /// Metoda zwraca aktualną listę nośników.
        /// </summary>
        /// <returns>Lista nośników.</returns>
        public List<RemovebleDiskInfo> GetRemovableDiskInfo()
        {
            // Probing a card writes mBytesPerSector, which a running job also uses, so listing is
            // refused during a job.
            if (!mTerminated)
            {
                throw new ProcessAlredyStartedException();
            }            

            List<RemovebleDiskInfo> disksList = new List<RemovebleDiskInfo>();

            // Only removable drives are listed, and drive A:\ is skipped.
            foreach (DriveInfo di in DriveInfo.GetDrives())
            {
                if (di.DriveType == DriveType.Removable && di.Name != "A:\\")
                {
                    // Drives reported ready are described from their file system (label and total
                    // size). Drives not ready are opened as raw devices by GetDriveInfo, which may
                    // still read geometry and a device header; null results are dropped.
                    if (di.IsReady)
                    {
                        // The first character of Name is the letter, e.g. "E:\" gives 'E'.
                        RemovebleDiskInfo item = new RemovebleDiskInfo(di.Name[0]);
                        item.Label = di.VolumeLabel;
                        item.DiskSize = di.TotalSize;
                        disksList.Add(item);
                    }
                    else
                    {
                        RemovebleDiskInfo item = GetDriveInfo(di.Name[0]);
                        if (item != null)
                        {
                            disksList.Add(item);
                        }
                    }
                }
            }

            return disksList ;
        }

        /// <summary>
        /// Metoda sprawdza numer seryjny i zwraca typ wykrytej na jego podstawie aparatury. 
        /// Typ bazuje bezpośrednio na typie wydzielonych z tego numeru cyfr.
        /// </summary>
        /// <param name="serNum">Numer seryjny.</param>
        /// <returns>Typ aparatury wywodznacy się bezpośrednio z numeru seryjnego.</returns>
        public DeviceType CheckSerialNumber(string serNum)
        {
            // EyeTek is tested first, so a serial number accepted by both header classes is
            // reported as EyeTek.
            if (EyeTekMMCHeader.CheckSerialNumber(serNum))
            {
                return DeviceType.Eyetek;
            }

            if (RPKMMCHeader.CheckSerialNumber(serNum))
            {
                return DeviceType.RPK;
            }

            return DeviceType.NotDefined;
        }

        /// <summary>
        /// Method formatting the EyeTek SD card.
        /// </summary>
        /// <param name="driveLetter">The device drive letter.</param>
        /// <param name="serNum">The device S/N.</param>
        /// <param name="measInt">The device measurement interval.</param>
        /// <param name="resetGPSInt">The device GPS sattelites check interval.</param>
        /// <param name="hasCRC">False when the CRC was not used.</param>
        /// <param name="devRtc">The device clock.</param>
        public void FormatEyeTekSDCard(char driveLetter, 
            string serNum, 
            double measInt, 
            ushort resetGPSInt, 
            bool hasCRC, 
            DateTime? devRtc)
        {
            // Formatting writes to the raw device, so it is refused while a read job is running.
            if (!mTerminated)
            {
                throw new ProcessAlredyStartedException();
            }

            // Only the header at offset 0 is replaced; record sectors after it are not touched
            // here.
            byte[] headerBuff = EyeTekMMCHeader.CreateFormatHeader(serNum, measInt, resetGPSInt, hasCRC, devRtc);

            // The char overload requires the buffer length and the offset to be whole sectors. Any
            // failure, logged inside, surfaces here as a bare IOException.
            if (!WriteBufferToDisk(driveLetter, headerBuff, 0))
            {
                throw new IOException();
            }
        }

        /// <summary>
        /// Method formatting the RPK SD Card.
        /// </summary>
        /// <param name="driveLetter">The card drive letter.</param>
        /// <param name="serNum">The RPK S/N.</param>
        /// <param name="measInt">The RPK measurements interval.</param>
        /// <param name="hasCRC">False when the CRC was not used.</param>
        /// <param name="devRtc">The RPK clock.</param>
        public void FormatRPKSDCard(char driveLetter,
            string serNum,
            ushort measInt,
            bool hasCRC,
            DateTime? devRtc)
        {
            if (!mTerminated)
            {
                throw new ProcessAlredyStartedException();
            }

            // Same as the EyeTek path, but the RPK interval is a whole ushort and there is no GPS
            // interval.
            byte[] headerBuff = RPKMMCHeader.CreateFormatHeader(serNum, measInt, hasCRC, devRtc);

            if (!WriteBufferToDisk(driveLetter, headerBuff, 0))
            {
                throw new IOException();
            }
        }

        /// <summary>
        /// Method writing the MMC file to converted SD card.
        /// </summary>
        /// <param name="driveLetter">The physical drive letter</param>
        /// <param name="fileName">MMC file path.</param>
        /// <returns>True for OK, false for error.</returns>
        /// <remarks>Can be called only when the dlls has no start any process.</remarks>
        public bool WriteMMCFileToSDCard(char driveLetter, string fileName)
        {
            // Refused while a read job is running, like the other raw-device utilities.
            if (!mTerminated)
            {
                throw new ProcessAlredyStartedException();
            }

            // A missing file returns false rather than throwing, unlike the guard above.
            if (!File.Exists(fileName))
            {
                return false;
            }

            // The \\.\X: form opens the volume as a raw device, so writes go to byte offsets from
            // its start, e.g. 'E' gives \\.\E:.
            string diskPath = string.Format(@"\\.\{0}:", driveLetter);
            SafeFileHandle devFile = null;

            // No seek is done, so the file is written from offset 0 of the card, each write
            // continuing where the previous one ended.
            devFile = CreateFile(diskPath, FileAccess.Write, FileShare.Read, 0, FileMode.Open, 0, IntPtr.Zero);

            if (devFile.IsInvalid)
            {
                int error = Marshal.GetLastWin32Error();
                Logs.Log(Logs.LogLevel.Error, "MemoryCardMngr: Handle is invalid - LastErrorCode = {0}", error);
                return false;
            }

            uint l;
            DISK_GEOMETRY dg = new DISK_GEOMETRY();
            uint dgSize = (uint)Marshal.SizeOf(dg);
            // Geometry is used here only for its sector size.
            if (!DeviceIoControl(devFile, IOCTL_DISK_GET_DRIVE_GEOMETRY, IntPtr.Zero, 0, ref dg, dgSize, out l, IntPtr.Zero))
            {
                int error = Marshal.GetLastWin32Error();
                Logs.Log(Logs.LogLevel.Error, "MemoryCardMngr: Can't read device geometry - LastErrorCode = {0}", error);
                CloseHandle(devFile);

                return false;
            }

            // A zero sector size would make the padding arithmetic below divide by zero.
            if (dg.BytesPerSector == 0)
            {
                CloseHandle(devFile);
                return false;
            }

            // Copies in chunks of 16 sectors, e.g. 512-byte sectors give 8192-byte chunks.
            int fileStep = (int)dg.BytesPerSector * 16;
            byte[] buff = new byte[fileStep];
            
            try
            {
                FileStream sFile = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);

                // Length/fileStep + 1 passes cover a final partial chunk. For example, a
                // 20000-byte file with 8192-byte chunks takes three passes reading 8192, 8192 and
                // 3616 bytes. When the length is an exact multiple, the extra pass reads 0 and
                // breaks.
                for (uint i = 0; i < ((sFile.Length / fileStep) + 1); i++)
                {
                    int r = sFile.Read(buff, 0, fileStep);

                    if (r == 0)
                    {
                        break;
                    }

                    if (r < fileStep)
                    {
                        // Raw device writes must be whole sectors, so a partial tail is padded
                        // with 0xFF up to the next boundary. For example, r = 3616 with 512-byte
                        // sectors: 3616 % 512 = 32, c = 3616 + 480 = 4096, and bytes 3616 to 4095
                        // become 0xFF. Only c bytes are written, so stale bytes beyond c in buff
                        // never reach the card.
                        if (r % dg.BytesPerSector != 0)
                        {
                            int c = r + (int)(dg.BytesPerSector - (r % dg.BytesPerSector));

                            for (int j = r; j < c; j++)
                            {
                                buff[j] = 0xFF;
                            }

                            r = c;
                        }
                    }

                    // Writes at the handle's current position, which advances by r each time, so
                    // the chunks land back to back on the card.
                    if (!WriteBufferToDisk(devFile, buff, r))
                    {
                        sFile.Close();
                        CloseHandle(devFile);
                        return false;
                    }
                }

                sFile.Close();

                // After the file data, one further whole sector of 0xFF bytes is written directly
                // behind it.
                buff = new byte[dg.BytesPerSector];

                for (int i = 0; i < buff.Length; i++)
                {
                    buff[i] = 0xFF;
                }

                if (!WriteBufferToDisk(devFile, buff, buff.Length))
                {
                    CloseHandle(devFile);
                    return false;
                }
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                CloseHandle(devFile);
                return false;
            }

            CloseHandle(devFile);
            return true;

        }

        #endregion

        #region Private methods

        /// <summary>
        /// Metoda zwraca informacje o urządzeniu wymiennym.
        /// </summary>
        /// <param name="driveLetter">Litera napędu.</param>
        /// <returns>Informacje o wybranym nośniku lub null.</returns>
        private RemovebleDiskInfo GetDriveInfo(char driveLetter)
        {
            // Stays null until the device opens. The catch returns whatever has been filled in by
            // then.
            RemovebleDiskInfo item = null;

            try
            {
                string diskPath = string.Format(@"\\.\{0}:", driveLetter);
                SafeFileHandle devFile = null;

                // Read-only raw open, so probing never writes to the card.
                devFile = CreateFile(diskPath, FileAccess.Read, FileShare.Read, 0, FileMode.Open, 0, IntPtr.Zero);

                if (devFile.IsInvalid)
                {
                    int error = Marshal.GetLastWin32Error();
                    Logs.Log(Logs.LogLevel.Error, "MemoryCardMngr: Handle is invalid - LastErrorCode = {0}", error);
                    return null;
                }

                // Created once the device opens, so a card whose header is not recognised is still
                // listed with its letter and size.
                item = new RemovebleDiskInfo(driveLetter);

                uint l;
                DISK_GEOMETRY dg = new DISK_GEOMETRY();
                uint dgSize = (uint)Marshal.SizeOf(dg);
                if (DeviceIoControl(devFile, IOCTL_DISK_GET_DRIVE_GEOMETRY, IntPtr.Zero, 0, ref dg, dgSize, out l, IntPtr.Zero))
                {
                    // Size is Cylinders × TracksPerCylinder × SectorsPerTrack × BytesPerSector,
                    // multiplied into DiskSize one factor at a time. For example, 1000 × 255 × 63
                    // × 512 = 8,225,280,000 bytes.
                    item.DiskSize = dg.Cylinders;
                    item.DiskSize *= dg.TracksPerCylinder;
                    item.DiskSize *= dg.SectorsPerTrack;
                    item.DiskSize *= dg.BytesPerSector;
                }
                else
                {
                    CloseHandle(devFile);
                    int error = Marshal.GetLastWin32Error();
                    Logs.Log(Logs.LogLevel.Error, "MemoryCardMngr: Can't read device geometry - LastErrorCode = {0}", error);
                }

                // If the geometry call failed, dg is still all zero, so this check also ends that
                // case with null.
                if (dg.BytesPerSector == 0)
                {
                    CloseHandle(devFile);
                    return null;
                }

                // Stored in the shared field because CheckDeviceType reads it.
                mBytesPerSector = (int)dg.BytesPerSector;

                // The header must be whole sectors: 512 passes (1024 % 512 = 0), while 4096 fails
                // and the drive is left out.
                if (HeaderLen % mBytesPerSector != 0)
                {
                    CloseHandle(devFile);
                    return null;
                }

                // The stream starts at offset 0 of the device, where CheckDeviceType expects the
                // header.
                FileStream sFile = new FileStream(devFile, FileAccess.Read);

                // silent = true keeps ErrorProcessEvent quiet while listing drives.
                BaseMMCHeader mmcHeader = CheckDeviceType(sFile, true);
                if (mmcHeader != null)
                {
                    item.DevType = mmcHeader.DevType;
                    item.Label = mmcHeader.SerialNumberFull;

                    if (mmcHeader.DevType == DeviceType.Eyetek)
                    {
                        EyeTekMMCHeader eHeader = (EyeTekMMCHeader)mmcHeader;
                        // The cast drops the fractional part of the EyeTek interval, e.g. 2.5
                        // becomes 2.
                        item.Interval = (int)eHeader.MeasIntervalF;
                    }
                    else if (mmcHeader.DevType == DeviceType.RPK)
                    {
                        RPKMMCHeader rHeader = (RPKMMCHeader)mmcHeader;
                        item.Interval = rHeader.MeasInterval;
                    }
                }

                sFile.Close();
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                return item;
            }

            return item;
        }

        /// <summary>
        /// Metoda sprawdza typ urządzenia pamięci.
        /// </summary>
        /// <param name="sFile">Plik (urządzenie) źródłowe.</param>
        /// <returns>Nagłówek obsługiwanego urządzenia lub null.</returns>
        private BaseMMCHeader CheckDeviceType(FileStream sFile, bool silent)
        {
            // Reads the first HeaderLen bytes from the stream's current position and offers them
            // to the EyeTek parser, then the RPK parser; the first that accepts wins. Null means a
            // short read, an unknown header, an unsuitable sector size or an exception; events are
            // raised only when silent is false.
            try
            {
                byte[] headerBuff = new byte[HeaderLen];
                // A short read returns null without raising any event.
                if (sFile.Read(headerBuff, 0, headerBuff.Length) != HeaderLen)
                {
                    return null;
                }

                // Header sectors are counted toward progress before the type is known, e.g. 1024 /
                // 512 adds 2.
                mSectorReaded += (HeaderLen / mBytesPerSector);

                BaseMMCHeader mmcHeader = new EyeTekMMCHeader();

                if (mmcHeader.SetHeaderBuff(headerBuff) && mmcHeader.Parse())
                {
                    // EyeTek records are 32 bytes (see CheckMMCData), so a sector must hold whole
                    // records, e.g. 512 % 32 = 0.
                    if (mBytesPerSector % 32 != 0)
                    {
                        if (ErrorProcessEvent != null && !silent)
                        {
                            ErrorProcessEvent.Invoke(ReadErrorCodes.StructOfRemovableDiskFail);
                        }
                        return null;
                    }
                    return mmcHeader;
                }

                mmcHeader = null;

                mmcHeader = new RPKMMCHeader();

                if (mmcHeader.SetHeaderBuff(headerBuff) && mmcHeader.Parse())
                {
                    // RPK records are 16 bytes, so a sector must hold whole RPK records.
                    if (mBytesPerSector % 16 != 0)
                    {
                        if (ErrorProcessEvent != null && !silent)
                        {
                            ErrorProcessEvent.Invoke(ReadErrorCodes.StructOfRemovableDiskFail);
                        }
                        return null;
                    }
                    return mmcHeader;
                }

                mmcHeader = null;
            }
            catch (IOException e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                if (ErrorProcessEvent != null && !silent)
                {
                    ErrorProcessEvent.Invoke(ReadErrorCodes.DiskIOError);
                }
                return null;
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                if (ErrorProcessEvent != null && !silent)
                {
                    ErrorProcessEvent.Invoke(ReadErrorCodes.InternalError);
                }
                return null;
            }

            // Reached only when neither parser accepted the header.
            if (ErrorProcessEvent != null && !silent)
            {
                ErrorProcessEvent.Invoke(ReadErrorCodes.UknowDevice);
            }

            return null;
        }

        /// <summary>
        /// Metoda odczytuje z nośnika MMC dane i zapisuje je do pliku *.mmc.
        /// <br>To metoda wątku.</br>
        /// </summary>
        private void Process()
        {
            // Worker body. Exceptions escaping ReadFromDisk are logged and mapped to error codes,
            // and the run is then always closed below.
            try
            {
                ReadFromDisk(mActiveDriveLetter);
            }
            catch (IOException e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                if (ErrorProcessEvent != null)
                {
                    ErrorProcessEvent.Invoke(ReadErrorCodes.DiskIOError);
                }
            }
            catch (UnauthorizedAccessException e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                if (ErrorProcessEvent != null)
                {
                    ErrorProcessEvent.Invoke(ReadErrorCodes.SystemPermisionAccessDenied);
                }
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                if (ErrorProcessEvent != null)
                {
                    ErrorProcessEvent.Invoke(ReadErrorCodes.InternalError);
                }
            }
            // Clears the active drive whatever the outcome.
            mActiveDriveLetter = '\0';

            // mTerminated is true here only if StopJob set it, which tells a user stop from a
            // finished run. EndProcessEvent is raised even after failures that already reported an
            // error, as long as no stop was requested.
            if (mTerminated)
            {
                if (ErrorProcessEvent != null)
                {
                    ErrorProcessEvent.Invoke(ReadErrorCodes.UserBreak);
                }
            }
            else
            {
                // Marked idle before EndProcessEvent is raised, so a handler may start the next
                // job. After a user stop, StopJob clears mThread itself.
                mTerminated = true;
                mThread = null;
                if (EndProcessEvent != null)
                {
                    EndProcessEvent.Invoke();
                }
            }
        }

        /// <summary>
        /// Metoda szuka litery napędu i sprawdza, czy jest to napęd wymienny.
        /// </summary>
        /// <param name="driveLetter">Litera napędu.</param>
        private void ReadFromDisk(char driveLetter)
        {
            // The first drive whose name starts with the letter decides the outcome. A stop
            // request while scanning returns without any event.
            foreach (DriveInfo di in DriveInfo.GetDrives())
            {
                if (di.Name[0] == driveLetter)
                {
                    if (di.DriveType == DriveType.Removable)
                    {
                        ReadFromRemovableDisk(driveLetter);
                        return;
                    }
                    else
                    {
                        if (ErrorProcessEvent != null)
                        {
                            ErrorProcessEvent.Invoke(ReadErrorCodes.DiskIsNotRemovable);
                        }
                    }
                    return;
                }
                else
                {
                    if (mTerminated)
                    {
                        return;
                    }
                }
            }

            // No drive name starts with the requested letter.
            if (ErrorProcessEvent != null)
            {
                ErrorProcessEvent.Invoke(ReadErrorCodes.RemovableDiskNotFound);
            }
        }

        /// <summary>
        /// Metoda odczytuje nośnik wymienny MMC i zapisuje je do pliku *.mmc.
        /// </summary>
        /// <param name="driveLetter">Litera nośnika wymiennego.</param>
        /// <returns>True dla powodzenia, false dla niepowodzenia.</returns>
        private bool ReadFromRemovableDisk(char driveLetter)
        {
            // Opens the card read-only, reads geometry and header, copies the records to a .tmp
            // file, then finalises the file and resets the card. Returns true only when every step
            // succeeds.
            try
            {
                string diskPath = string.Format(@"\\.\{0}:", driveLetter);
                SafeFileHandle devFile = null;

                // Raw read handle for the device; writes for the reset are done later through
                // separate handles.
                devFile = CreateFile(diskPath, FileAccess.Read, FileShare.Read, 0, FileMode.Open, 0, IntPtr.Zero);

                if (devFile.IsInvalid)
                {
                    if (ErrorProcessEvent != null)
                    {
                        ErrorProcessEvent(ReadErrorCodes.CantOpenRemovableDisk);
                    }

                    int error = Marshal.GetLastWin32Error();
                    Logs.Log(Logs.LogLevel.Error, "MemoryCardMngr: Handle is invalid - LastErrorCode = {0}", error);
                    return false;
                }

                uint l;
                DISK_GEOMETRY dg = new DISK_GEOMETRY();
                uint dgSize = (uint)Marshal.SizeOf(dg);
                // Geometry is needed only for the sector size.
                if (!DeviceIoControl(devFile, IOCTL_DISK_GET_DRIVE_GEOMETRY, IntPtr.Zero, 0, ref dg, dgSize, out l, IntPtr.Zero))
                {
                    if (ErrorProcessEvent != null)
                    {
                        ErrorProcessEvent(ReadErrorCodes.CantCheckRemovableDisk);
                    }

                    int error = Marshal.GetLastWin32Error();
                    Logs.Log(Logs.LogLevel.Error, "MemoryCardMngr: Can't read device geometry - LastErrorCode = {0}", error);
                    CloseHandle(devFile);

                    return false;
                }

                // If BytesPerSector were zero, the modulo below would throw DivideByZeroException,
                // which the general catch reports as InternalError.
                mBytesPerSector = (int)dg.BytesPerSector;

                if (HeaderLen % mBytesPerSector != 0)
                {
                    if (ErrorProcessEvent != null)
                    {
                        ErrorProcessEvent.Invoke(ReadErrorCodes.StructOfRemovableDiskFail);
                    }
                    CloseHandle(devFile);
                    return false;
                }

                FileStream sFile = new FileStream(devFile, FileAccess.Read);

                // Not silent: an unknown or unsuitable card is reported through ErrorProcessEvent,
                // and the method then falls through to return false.
                BaseMMCHeader mmcHeader = CheckDeviceType(sFile, false);
                if (mmcHeader != null)
                {
                    // The .tmp file already holds a copy of the header when it comes back.
                    FileStream dFile = CreateMMCFile(mmcHeader);
                    if (dFile == null)
                    {
                        sFile.Close();
                        return false;
                    }

                    // Reset per card so the first record seen on this card sets the file name.
                    mFirstRecord = null;
                    if (ReadMMCData(sFile, dFile, mmcHeader))
                    {
                        // Name and length are captured before closing: dfl (header plus records)
                        // tells the EyeTek wipe how much to overwrite.
                        string dfm = dFile.Name;
                        long dfl = dFile.Length;

                        dFile.Close();
                        sFile.Close();

                        // Order matters: the header is patched, the file renamed to its final .mmc
                        // name, and only then is the card wiped. If the wipe fails, the file is
                        // renamed to .vdt.
                        if (UpdateMMCFileHeader(dfm))
                        {
                            if (RenameMMCFile(ref dfm, mmcHeader))
                            {
                                if (!ResetMMCData(driveLetter, mmcHeader, dfl))
                                {
                                    FileToValidation(dfm);
                                    return false;
                                }
                                return true;
                            }
                            return false;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // A failed or stopped read deletes the .tmp file so no partial file
                        // remains.
                        string dfm = dFile.Name;
                        dFile.Close();

                        File.Delete(dfm);
                    }
                }

                sFile.Close();
            }
            catch (IOException e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                if (ErrorProcessEvent != null)
                {
                    ErrorProcessEvent.Invoke(ReadErrorCodes.DiskIOError);
                }
                return false;
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                if (ErrorProcessEvent != null)
                {
                    ErrorProcessEvent.Invoke(ReadErrorCodes.InternalError);
                }
                return false;
            }
            // Reached when the header was not accepted; CheckDeviceType has already raised its
            // event.
            return false;
        }

        /// <summary>
        /// Metoda odczytuje dane MMC i zapisuje je do pliku.
        /// </summary>
        /// <param name="sFile">Plik źródłowy.</param>
        /// <param name="dFile">Plik docelowy.</param>
        /// <param name="header">Informacje wykryte w pliku nagłówka.</param>
        /// <returns>True dla powodzenia, false dla niepowodzenia.</returns>
        private bool ReadMMCData(FileStream sFile, FileStream dFile, BaseMMCHeader header)
        {
            // Reads 256-sector blocks, e.g. 256 × 512 = 131072 bytes. Each block's valid prefix is
            // appended to dFile, and the scan stops at the first block that is not entirely valid.
            try
            {
                int bCount = 0x100 * mBytesPerSector;
                // EyeTek blocks are passed through EyeTekOfflineRecord.Decrypt into buffNC and
                // checked there. The raw bytes in buff are what get written, so the file keeps the
                // card's own bytes.
                byte[] buffNC = new byte[bCount];
                byte[] buff = new byte[bCount];

                while (!mTerminated)
                {
                    // The position before the read is the block's absolute offset on the device,
                    // which CheckMMCData needs to locate a wrap.
                    long pos = sFile.Position;

                    int readed = sFile.Read(buff, 0, bCount);

                    // A zero-byte read (end of device) returns true at once, skipping the
                    // RecordsNotFound check below. A short nonzero read counts as a read error.
                    if (readed != bCount)
                    {
                        if (readed == 0)
                        {
                            return true;
                        }
                        else if (ErrorProcessEvent != null)
                        {
                            ErrorProcessEvent.Invoke(ReadErrorCodes.ReadError);
                        }
                        return false;
                    }

                    uint toWriteLen = 0;

                    if (header.DevType == DeviceType.Eyetek)
                    {
                        uint records = (uint)(buff.Length / 32);

                        EyeTekOfflineRecord.Decrypt(ref buffNC, buff, records);
                        toWriteLen = CheckMMCData(buffNC, header, pos);
                    }
                    else
                    {
                        toWriteLen = CheckMMCData(buff, header, pos);
                    }

                    // toWriteLen ends on a record boundary, not necessarily a sector boundary. The
                    // integer division drops a partial sector from the count, e.g. 48 bytes with
                    // 512-byte sectors adds 0.
                    if (toWriteLen > 0)
                    {
                        dFile.Write(buff, 0, (int)toWriteLen);
                        mSectorReaded += (toWriteLen / mBytesPerSector);
                    }

                    if (ProgressEvent != null)
                    {
                        ProgressEvent.Invoke(mSectorReaded);
                    }

                    // The first block containing an invalid record ends the copy; the rest of the
                    // card is not read.
                    if (toWriteLen != bCount)
                    {
                        break;
                    }

                    while (mPaused)
                    {
                        Thread.Sleep(20);
                    }

                    // Short pause between blocks; a stop request is seen at the next loop test.
                    Thread.Sleep(10);
                }
            }
            catch (IOException e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                return false;
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                return false;
            }

            // Only the header was written, so the card held no valid records.
            if (dFile.Position == HeaderLen)
            {
                if (ErrorProcessEvent != null)
                {
                    ErrorProcessEvent.Invoke(ReadErrorCodes.RecordsNotFound);
                }
                return false;
            }

            // False after a stop request, so the caller deletes the .tmp file.
            return !mTerminated;
        }

        /// <summary>
        /// Method checks the MMC data records and determines how much of the buffer holds valid records.
        /// </summary>
        /// <param name="buff">The MMC data buffer.</param>
        /// <param name="header">The MMC file header information package.</param>
        /// <param name="filePos">The position of the buffer on the device.</param>
        /// <returns>Length of the valid data in the buffer.</returns>
        private uint CheckMMCData(byte[] buff, BaseMMCHeader header, long filePos)
        {
            // Returns the byte length of the valid prefix of buff. It also sets mFirstRecord and,
            // for RPK, mOldestRecordPosition.
            uint records;

            // RPK: 16-byte records whose first four bytes, read with AsUInt32Rev, are seconds
            // since 2000-01-01; a zero value ends the valid data.
            if (header.DevType == DeviceType.RPK)
            {
                records = (uint)(buff.Length / 16);
                for (uint i = 0; i < records; i++)
                {
                    uint offset = i * 16;
                    uint crcval = DataIntepreter.AsUInt32Rev(buff, offset);

                    if (crcval != 0)
                    {
                        DateTime startTime = new DateTime(2000, 1, 1 , 0 , 0, 0);
                        // For example, a value of 86400 gives 2000-01-02 00:00:00.
                        TimeSpan shift = TimeSpan.FromSeconds(crcval);
                        DateTime recTime = startTime + shift;

                        if (mFirstRecord == null)
                        {
                            mFirstRecord = recTime;
                        }
                        else
                        {
                            // Only the first drop below mFirstRecord is kept, because the position
                            // test fails once it has moved. For example, a block at device offset
                            // 1024 with the drop at record 5 gives 1024 + 80 = 1104.
                            if (mFirstRecord.Value > recTime && mOldestRecordPosition == HeaderLen)
                            {
                                // Records are assumed to be in time order except where the ring
                                // wrapped; the first record older than the first one seen marks
                                // where the oldest data begins on the card. The position is
                                // absolute on the device, so it includes the 1024-byte header.
                                mOldestRecordPosition = filePos + offset;
                            }
                        }
                    }
                    else
                    {
                        // The offset of the first empty record equals the number of valid bytes
                        // before it, e.g. record 3 gives 48.
                        return offset;
                    }
                }
            }
            else
            {
                // EyeTek: 32-byte records, where a zero at byte 28 marks the end of valid data. No
                // wrap is tracked, so mOldestRecordPosition stays HeaderLen for EyeTek cards.
                records = (uint)(buff.Length / 32);
                for (uint i = 0; i < records; i++)
                {
                    uint offset = i * 32;

                    if (buff[offset + 28] == 0)
                    {
                        return offset;
                    }

                    // Only the first nonzero timestamp is kept; later records do not change it.
                    if (mFirstRecord == null)
                    {
                        uint crcval = DataIntepreter.AsUInt32Rev(buff, offset);

                        if (crcval != 0)
                        {
                            DateTime startTime = new DateTime(2000, 1, 1, 0, 0, 0);
                            TimeSpan shift = TimeSpan.FromSeconds(crcval);
                            mFirstRecord = startTime + shift;
                        }
                    }
                }
            }

            // The whole block is valid, which tells ReadMMCData to read the next one.
            return (uint)buff.Length;
        }

        /// <summary>
        /// Metoda tworzy plik *.mmc.
        /// </summary>
        /// <param name="header">Nagłówek danych odczytany z karty.</param>
        /// <returns>Ptr do pliku.</returns>
        private FileStream CreateMMCFile(BaseMMCHeader header)
        {
            try
            {
                // The name is <folder>\<serial>.tmp; FileMode.Create overwrites a leftover .tmp
                // for the same serial. Writing the header first gives the file the card's layout,
                // with records starting at HeaderLen. Only IOException is caught here; other
                // exceptions reach ReadFromRemovableDisk.
                FileStream dFile = new FileStream(string.Format(@"{0}\{1}.tmp", mStroredPath, header.SerialNumberFull), FileMode.Create, FileAccess.ReadWrite);
                dFile.Write(header.HeaderBuff, 0, header.HeaderBuff.Length);
                return dFile;
            }
            catch (IOException e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                if (ErrorProcessEvent != null)
                {
                    ErrorProcessEvent.Invoke(ReadErrorCodes.CantCreateMMCFile);
                }
                return null;
            }
        }

        /// <summary>
        /// Metoda zapisuje informacje o najstarszym rekordzie w nagłówku pliku.
        /// </summary>
        /// <param name="fName">Aktualna nazwa pliku.</param>
        /// <returns>True dla powodzenia, false dla niepowodzenia.</returns>
        private bool UpdateMMCFileHeader(string fName)
        {
            try
            {
                // The long offset is packed into 8 bytes by DataIntepreter.ToBuff.
                byte[] buff = new byte[8];
                DataIntepreter.ToBuff(buff, 0, mOldestRecordPosition);

                FileStream file = new FileStream(fName, FileMode.Open, FileAccess.ReadWrite);

                // The offset goes at byte 3 × 0x100 = 768, inside the 1024-byte header copy.
                if (file.Seek(3 * 0x100, SeekOrigin.Begin) != 3 * 0x100)
                {
                    file.Close();
                    if (ErrorProcessEvent != null)
                    {
                        ErrorProcessEvent.Invoke(ReadErrorCodes.InternalError);
                    }
                    return false;
                }

                file.Write(buff, 0, buff.Length);
                file.Close();
            }
            catch (IOException e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                if (ErrorProcessEvent != null)
                {
                    ErrorProcessEvent.Invoke(ReadErrorCodes.InternalError);
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Metoda zmienia nazwę pliku.
        /// </summary>
        /// <param name="fName">Aktualna nazwa pliku.</param>
        /// <param name="header">Nagłówek danych busu.</param>
        /// <returns>True dla powodzenia, false dla niepowodzenia.</returns>
        private bool RenameMMCFile(ref string fName, BaseMMCHeader header)
        {
            try
            {
                string nName = "";
                // Without a valid timestamp, 2000-01-01 00:00:00 is used, giving
                // <folder>\<serial>_2000_01_01_00_00_00.mmc.
                if (mFirstRecord == null)
                {
                    mFirstRecord = new DateTime(2000, 1, 1, 0, 0, 0);
                }
                nName = string.Format(@"{0}\{1}_{2}.mmc", mStroredPath, header.SerialNumberFull, mFirstRecord.Value.ToString("yyyy_MM_dd_HH_mm_ss"));
                // File.Move throws IOException when the target exists, which is reported as
                // MMCFileAlredyExists. fName is updated so the caller can still reach the file for
                // FileToValidation.
                File.Move(fName, nName);
                fName = nName;
            }
            catch (IOException e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                if (ErrorProcessEvent != null)
                {
                    ErrorProcessEvent.Invoke(ReadErrorCodes.MMCFileAlredyExists);
                }
                return false;
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                if (ErrorProcessEvent != null)
                {
                    ErrorProcessEvent.Invoke(ReadErrorCodes.InternalError);
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Metoda usuwa nagrane do karty pomiary i ustawia je tak, by zaczynały się od pierwszego sektora (RPK)
        /// lub od pierwszego sektora na 10 GPS (EyeTek).
        /// </summary>
        /// <param name="driveLetter">Litera napędu.</param>
        /// <param name="header">Nagłówek załadowandych danych.</param>
        /// <param name="fileLen">Długość pliku z karty (mmc).</param>
        /// <returns>True dla powodzenia, false dla niepowodzenia.</returns>
        private bool ResetMMCData(char driveLetter, BaseMMCHeader header, long fileLen)
        {
            Logs.Log(Logs.LogLevel.Information, "MemoryCardMngr: Reset card begin...");

            // EyeTek cards get a new header and their record area overwritten. RPK cards get only
            // a fresh header written at offset 0.
            if (header.DevType == DeviceType.Eyetek)
            {
                if (!ResetEyeTekMMCData(driveLetter, header, fileLen))
                {
                    if (ErrorProcessEvent != null)
                    {
                        ErrorProcessEvent.Invoke(ReadErrorCodes.CantResetDataOnCard);
                    }
                    return false;
                }
            }
            else
            {
                RPKMMCHeader rHeader = (RPKMMCHeader)header;

                ushort interval = rHeader.MeasInterval;

                // Intervals below 10 are raised to 10 in the new header, e.g. 5 becomes 10.
                if (interval < 10)
                {
                    interval = 10;
                }
                // The card's serial number and CRC setting are kept; the clock argument is passed
                // as null.
                byte[] headerBuff = RPKMMCHeader.CreateFormatHeader(rHeader.SerialNumberFull, interval, rHeader.HasCRC, null);

                if (!WriteBufferToDisk(driveLetter, headerBuff, 0))
                {
                    if (ErrorProcessEvent != null)
                    {
                        ErrorProcessEvent.Invoke(ReadErrorCodes.CantResetDataOnCard);
                    }
                    return false;
                }
            }

            Logs.Log(Logs.LogLevel.Information, "MemoryCardMngr: Reset card end.");

            return true;
        }

        /// <summary>
        /// Metoda usuwa nagrane do karty pomiary i ustawia je tak, by zaczynały się na 10-tym GPS.
        /// </summary>
        /// <param name="driveLetter">Litera napędu.</param>
        /// <param name="header">Nagłówek załadowandych danych.</param>
        /// <param name="fileLen">Długość pliku z karty (mmc).</param>
        /// <returns>True dla powodzenia, false dla niepowodzenia.</returns>
        private bool ResetEyeTekMMCData(char driveLetter, BaseMMCHeader header, long fileLen)
        {
            // Raised before the device is opened, so handlers learn of the wipe even if opening
            // then fails.
            if (DeletingStartEvent != null)
            {
                DeletingStartEvent.Invoke();
            }

            string diskPath = string.Format(@"\\.\{0}:", driveLetter);
            SafeFileHandle devFile = null;

            // Writes begin at offset 0 and continue sequentially, since the handle is never moved.
            devFile = CreateFile(diskPath, FileAccess.Write, FileShare.Read, 0, FileMode.Open, 0, IntPtr.Zero);

            if (devFile.IsInvalid)
            {
                int error = Marshal.GetLastWin32Error();
                Logs.Log(Logs.LogLevel.Error, "MemoryCardMngr: Handle is invalid - LastErrorCode = {0}", error);
                return false;
            }

            EyeTekMMCHeader eHeader = (EyeTekMMCHeader)header;

            // The same floor of 10 as the RPK path, applied to the fractional EyeTek interval.
            double interval = eHeader.MeasIntervalF;

            if (interval < 10.0)
            {
                interval = 10.0;
            }
            
            // Keeps the card's serial number, GPS reset interval and CRC setting.
            byte[] headerBuff = EyeTekMMCHeader.CreateFormatHeader(eHeader.SerialNumberFull, interval, eHeader.ResetGPSTime, eHeader.HasCRC, null);

            uint l;
            DISK_GEOMETRY dg = new DISK_GEOMETRY();
            uint dgSize = (uint)Marshal.SizeOf(dg);
            if (DeviceIoControl(devFile, IOCTL_DISK_GET_DRIVE_GEOMETRY, IntPtr.Zero, 0, ref dg, dgSize, out l, IntPtr.Zero))
            {
                // The new header must be whole sectors before it is written.
                if (headerBuff.Length % dg.BytesPerSector != 0)
                {
                    Logs.Log(Logs.LogLevel.Error, "MemoryCardMngr: Błąd parametrów zapisu: header={0} dla bps={1}", headerBuff.Length, dg.BytesPerSector);
                    CloseHandle(devFile);
                    return false;
                }
            }
            else
            {
                int error = Marshal.GetLastWin32Error();
                Logs.Log(Logs.LogLevel.Error, "MemoryCardMngr: Can't read device geometry - LastErrorCode = {0}", error);
                CloseHandle(devFile);
                return false;
            }

            if (!WriteBufferToDisk(devFile, headerBuff, headerBuff.Length))
            {
                CloseHandle(devFile);
                return false;
            }

            // Counts sectors written so far, for ProgressEvent.
            int offset = (int)(headerBuff.Length / dg.BytesPerSector);

            if (ProgressEvent != null)
            {
                ProgressEvent(offset);
            }

            int fillLen = 0x10;
            // Each fill write is 16 sectors of 0xFF, e.g. 8192 bytes with 512-byte sectors.
            byte[] buff = new byte[fillLen * dg.BytesPerSector];

            for (int i = 0; i < buff.Length; i++)
            {
                buff[i] = 0xFF;
            }

            {
                // Enough fill blocks to cover everything read, plus one. For example, with a
                // 1024-byte header, fileLen 21024 and 8192-byte blocks: 20000 / 8192 = 2, plus 1
                // gives 3 blocks, or 24576 bytes.
                int sCount = (int)((fileLen - headerBuff.Length) / (fillLen * dg.BytesPerSector)) + 1;
                for (int i = 0; i < sCount; i++)
                {
                    if (!WriteBufferToDisk(devFile, buff, buff.Length))
                    {
                        CloseHandle(devFile);
                        return false;
                    }

                    offset += fillLen;

                    if (ProgressEvent != null)
                    {
                        ProgressEvent.Invoke(offset);
                    }
                }
            }

            CloseHandle(devFile);
            return true;
        }

        /// <summary>
        /// Metoda zmienia nazwę przetworzonego pliku na plik *.vdt.
        /// </summary>
        /// <param name="fName">Nazwa pliku.</param>
        private void FileToValidation(string fName)
        {
            try
            {
                // The new name is <folder>\<old name without extension>_<ticks>.vdt; the tick
                // count keeps repeated failures from colliding. Failures are only logged.
                string nName = string.Format(@"{0}\{1}_{2}.vdt", mStroredPath, Path.GetFileNameWithoutExtension(fName), DateTime.Now.Ticks.ToString());
                File.Move(fName, nName);
            }
            catch (IOException e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
            }
        }

        /// <summary>
        /// Metoda zapisuje bufor danych na wybrany dysk fizyczny w trybie czystym.
        /// </summary>
        /// <param name="driveLetter">Litera napędu.</param>
        /// <param name="buff">Bufor danych.</param>
        /// <param name="where">Miejsce zapisu na urządzeniu.</param>
        /// <returns>True dla powodzenia, false dla niepowodzenia.</returns>
        private bool WriteBufferToDisk(char driveLetter, byte[] buff, uint where)
        {
            // Opens the device for one write at absolute offset where, then closes it. Both the
            // length and the offset must be sector multiples: 1024 bytes at 0 with 512-byte
            // sectors passes, while 1000 bytes is rejected.
            string diskPath = string.Format(@"\\.\{0}:", driveLetter);
            SafeFileHandle devFile = null;

            devFile = CreateFile(diskPath, FileAccess.Write, FileShare.Read, 0, FileMode.Open, 0, IntPtr.Zero);

            if (devFile.IsInvalid)
            {
                int error = Marshal.GetLastWin32Error();
                Logs.Log(Logs.LogLevel.Error, "MemoryCardMngr: Handle is invalid - LastErrorCode = {0}", error);
                return false;
            }

            uint l;
            DISK_GEOMETRY dg = new DISK_GEOMETRY();
            uint dgSize = (uint)Marshal.SizeOf(dg);
            if (DeviceIoControl(devFile, IOCTL_DISK_GET_DRIVE_GEOMETRY, IntPtr.Zero, 0, ref dg, dgSize, out l, IntPtr.Zero))
            {
                if (buff.Length % dg.BytesPerSector != 0 || where % dg.BytesPerSector != 0)
                {
                    Logs.Log(Logs.LogLevel.Error, "MemoryCardMngr: Błąd parametrów zapisu: pos={0}, buff={1} dla bps={2}", where, buff.Length, dg.BytesPerSector);
                    CloseHandle(devFile);
                    return false;
                }
            }
            else
            {
                int error = Marshal.GetLastWin32Error();
                Logs.Log(Logs.LogLevel.Error, "MemoryCardMngr: Can't read device geometry - LastErrorCode = {0}", error);
                CloseHandle(devFile);
                return false;
            }

            // The high part is passed as 0, so only 32-bit offsets are reachable. SeekOrigin.Begin
            // has the value 0, the same as the Win32 FILE_BEGIN origin.
            if (SetFilePointer(devFile, where, 0, SeekOrigin.Begin) != where)
            {
                int error = Marshal.GetLastWin32Error();
                Logs.Log(Logs.LogLevel.Error, "MemoryCardMngr: Can't change file pointer - LastErrorCode = {0}", error);
                CloseHandle(devFile);
                return false;
            }

            bool ret = WriteBufferToDisk(devFile, buff, buff.Length);
            CloseHandle(devFile);
            return ret;
        }

        /// <summary>
        /// Metoda zapisuje bufor danych biorąc pod uwagę już zmodyfikowaną pozycję zapisu.
        /// </summary>
        /// <param name="hDrive">Referencja do pliku/urządzenia.</param>
        /// <param name="buff">Bufor danych.</param>
        /// <param name="length">Ile danych zapisać.</param>
        /// <returns>True dla powodzenia, false dla niepowodzenia.</returns>
        private bool WriteBufferToDisk(SafeFileHandle hDrive, byte[] buff, int length)
        {
            uint l;
            // Succeeds only when WriteFile returns true and reports every byte written; a partial
            // write counts as failure.
            if (!WriteFile(hDrive, buff, (uint)length, out l, IntPtr.Zero) || l != length)
            {
                int error = Marshal.GetLastWin32Error();
                Logs.Log(Logs.LogLevel.Error, "MemoryCardMngr: Can't write to disk - LastErrorCode = {0}", error);
                return false;
            }

            return true;
        }

        #endregion

        #region Class imports

        /// <summary>
        /// SetLastError = true lets Marshal.GetLastWin32Error return the code the callers log after
        /// a failed call.
        /// </summary>
        [DllImport("KERNEL32.DLL", SetLastError = true, CharSet = CharSet.Auto)]
        extern static SafeFileHandle CreateFile(string lpFileName, FileAccess dwDesiredAccess, FileShare dwShareMode, uint lpSecurityAttributes, FileMode dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

        [DllImport("KERNEL32.DLL", SetLastError = true, CharSet = CharSet.Auto)]
        extern static bool CloseHandle(SafeHandle hObject);

        [DllImport("KERNEL32.DLL", SetLastError = true, CharSet = CharSet.Auto)]
        extern static uint SetFilePointer(SafeFileHandle hFile, uint lDistanceToMove, uint lpDistanceToMoveHigh, SeekOrigin dwMoveMethod);

        [DllImport("KERNEL32.DLL", SetLastError = true, CharSet = CharSet.Auto)]
        extern static bool WriteFile(SafeFileHandle hFile, byte[] lpBuffer, uint nNumberOfBytesToWrite, out uint lpNumberOfBytesWritten, IntPtr lpOverlapped);

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern bool DeviceIoControl(SafeFileHandle hFile, uint dwIoControlCode, IntPtr lpInBuffer, uint nInBufferSize, ref DISK_GEOMETRY lpOutBuffer, uint nOutBufferSize, out uint lpBytesReturned, IntPtr lpOverlapped);

        /// <summary>
        /// Field order and types must match the native geometry structure, since DeviceIoControl
        /// fills it byte for byte.
        /// </summary>
        struct DISK_GEOMETRY
        {
            public Int64 Cylinders;
            public int MediaType;
            public uint TracksPerCylinder;
            public uint SectorsPerTrack;
            public uint BytesPerSector;
        }
        /// <summary>
        /// Control code passed to DeviceIoControl to read the drive geometry into DISK_GEOMETRY.
        /// </summary>
        const uint IOCTL_DISK_GET_DRIVE_GEOMETRY = 458752;

        #endregion
    }
}
