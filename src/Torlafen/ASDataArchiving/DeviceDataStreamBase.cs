/*
 * Keeps a per-device archive of frames: in write mode each frame is appended to a data stream, and
 * a day index maps each record day to the data files that hold records of that day, with the first
 * offset in each. The index lives in memory and in a ".ndx" file of fixed 24-byte entries;
 * LoadIndex must run before WriteFrame or FindDevData, since it opens that file and fills the map.
 * Subclasses choose the path prefix, say which days a frame's records fall on, and test records
 * against a time range. FindDevData turns the index into one start offset per data file and reads
 * each file forward from there, while the static GetDevData skips the index and scans daily files
 * by frame creation time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Torlafen.SharedObj;
using Torlafen.SrvTools;
using Torlafen.DataTypes;
using Torlafen.CliSrvComm;


namespace Torlafen.ASDataArchiving
{
  /// <summary>
  /// One index entry: the date of a data file and the offset in it from which frames with records
  /// of the indexed day start; several entries under one day mean that day's records are spread
  /// over several files.
  /// </summary>
  struct IndexInfo
  {
    public DateTime FileDate;
    public Int64 FileStartPos;
  }



  /// <summary>
  /// Klasa bazowa dla klas współpracujących z archiwami poszczególnych urządzeń
  /// </summary>
  abstract class DeviceDataStreamBase
  {
    //Sygnatura indeksu
    protected Dictionary<DateTime, List<IndexInfo>> mIndex;
    /// <summary>
    /// Opened by LoadIndex and null before that, so SaveIndex, reached through WriteFrame, needs
    /// LoadIndex to have run first. In write mode the load reads to the end, so new entries are
    /// appended after the existing ones.
    /// </summary>
    protected FileStream mIndexFile;

    //Plik z danymi.
    protected Torlafen.Log.AutoCutFileStream mDataStream;


    //numer seryjny urzadzenia
    string mSerialNumber;
    //Sciezka i prefix do plikow archiwow
    string mPathWidthPrefix;
    //Data najpozniejeszego pakietu znajdujacego sie w indexie
    protected DateTime? mNewestRecord;
    //Data ostatniego pakietu
    DateTime? mLastFrame;
    //Typ urzadzenia
    DeviceType mType;
    

    /// <summary>
    /// Creation time of the last frame written by this instance; null until WriteFrame completes
    /// once.
    /// </summary>
    public DateTime? LastFrame { get { return mLastFrame; } }

    /// <summary>
    /// Set only by subclass AddToIndex overrides during WriteFrame; LoadIndex does not restore it,
    /// so after a load it stays null until a frame is written.
    /// </summary>
    public DateTime? NewestRecord { get { return mNewestRecord; } }

    /// <summary>
    /// Fixed in the constructor: read-only instances create no data stream and open the index
    /// without creating or writing it.
    /// </summary>
    bool mReadOnly;



    #region ----------------------- Public ------------------------


    /// <summary>
    /// Konstruktor.
    /// </summary>
    /// <param name="reponsitory">Sciezka do repozytorium</param>
    public DeviceDataStreamBase(DeviceType type, string serialNo, string reponsitory, bool readOnly)
    {
      mType = type;
      mSerialNumber = serialNo;
      // GetPathWidthPrefix is abstract and called from this constructor, so the override runs
      // before the subclass constructor body; the subclasses here create the device directory in
      // it, even in read-only mode.
      mPathWidthPrefix = GetPathWidthPrefix(reponsitory, serialNo);

      mIndex = new Dictionary<DateTime, List<IndexInfo>>();
      mIndexFile = null;

      mLastFrame = null;
      mNewestRecord = null;

      mReadOnly = readOnly;

      // Only write mode owns a data stream; in read-only mode it stays null.
      if (!mReadOnly)
        mDataStream = new Torlafen.Log.AutoCutFileStream(mPathWidthPrefix, "dat");
      else
        mDataStream = null;
    }

    /// <summary>
    /// Zwalnia zasoby zaalokowane przez klasę.
    /// </summary>
    public void Dispose()
    {
      // Each field is set to null after release so a second Dispose call skips streams already
      // closed.
      if (mDataStream != null)
      {
        mDataStream.Dispose();
        mDataStream = null;
      }

      if (mIndexFile != null)
      {
        mIndexFile.Close();
        mIndexFile = null;
      }

      ClearIndex();
    }


    /// <summary>
    /// Wczytuje plik indeksu
    /// </summary>
    public void LoadIndex()
    {
      if (!mReadOnly)
      {
        // OpenOrCreate lets a new device start without an index file; FileShare.Read lets readers
        // open the index while this instance writes it.
        mIndexFile = new FileStream(mPathWidthPrefix + ".ndx",
          FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
      }
      else
      {
        // FileMode.Open throws when the index file is missing; FileShare.ReadWrite lets it be
        // opened while a writer holds it.
        mIndexFile = new FileStream(mPathWidthPrefix + ".ndx",
          FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
      }

      // Each entry is three Int64 values, 24 bytes: record day ticks, data file date ticks and
      // start offset, in the order SaveIndex writes them.
      byte[] buff = new byte[3*8];
      // Reads until end of file; entries for the same day are merged into one list.
      while (mIndexFile.Read(buff, 0, buff.Length) != 0)
      {
        Int64 tmp;
        tmp = DataIntepreter.AsLong(buff, 0);
        DateTime key = new DateTime(tmp);

        tmp = DataIntepreter.AsLong(buff, 8);
        IndexInfo info = new IndexInfo();
        info.FileDate = new DateTime(tmp);
        info.FileStartPos = DataIntepreter.AsLong(buff, 16);
        
        List<IndexInfo> lst;

        if (mIndex.TryGetValue(key, out lst))
        {
          lst.Add(info);
        }
        else
        {
          lst = new List<IndexInfo>();
          lst.Add(info);
          mIndex.Add(key, lst);
        }
      }
    }
    

    /// <summary>
    /// Dodaje pakiet do archiwum
    /// </summary>
    public void WriteFrame(IFrame frame)
    {
      if (frame.DevType != mType)
        throw new ArgumentException("Unknown device type.", "frame");

      if (frame.DevName != mSerialNumber)
        throw new ArgumentException("Incorect device name.", "frame");

      // The position returned by ToStream becomes the start offset and the stream's LastWriteTime
      // the file date; the subclass AddToIndex stores that pair under every day its records fall
      // on.
      Int64 pos = frame.ToStream(mDataStream);

      mLastFrame = frame.CreationTime;

      //---------------- Aktualiacja index -----------------
      AddToIndex(frame, mDataStream.LastWriteTime, pos);
    }

    /// <summary>
    /// Przeszukuje urządzenie zadafnymi datami.
    /// </summary>
    /// <param name="rangeFrom">Początek zakresu.</param>
    /// <param name="rangeTo">Koniec zakresu</param>
    /// <returns>Opakiety z zadanego urządzenia</returns>
    public FrameCollection FindDevData(DateTime rangeFrom, DateTime rangeTo)
    {
      // Equal bounds are rejected too. Index days are compared on the date part only, so a range
      // from day D 22:00 to D+1 02:00 selects days D and D+1.
      if (rangeTo <= rangeFrom)
        throw new ArgumentException("DateTime range is incorect.");

      FrameCollection coll = new FrameCollection();
      Dictionary<DateTime, Int64> files = new Dictionary<DateTime, Int64>();

      foreach (var item in mIndex)
      {
        if (item.Key >= rangeFrom.Date && item.Key <= rangeTo.Date)
        {
          //uzysk pakietow ze wszystkich plikow
          foreach (var data in item.Value)
          {
            Int64 pos;
            // Keeps the smallest offset per data file: if file F is listed under day D at 5000 and
            // under D+1 at 12000, F is read once, from 5000.
            if (!files.TryGetValue(data.FileDate, out pos) || data.FileStartPos < pos)
              files[data.FileDate] = data.FileStartPos;
          }
        }
      }

      // Each file is read from its offset to its end, and CheckFrameRecTime drops frames outside
      // the exact range.
      foreach (var f in files)
        LoadFrames(ref coll, f.Key, f.Value, rangeFrom, rangeTo);

      return coll;
    }

    #endregion

    #region ------------------------ Protected --------------------------

    //Dodaje wpis do indeksu, jeśli plik nie jest jeszcze zindeksowany dla danej daty
    protected void AddToIndex(DateTime recDate, DateTime fileDate, Int64 filePos)
    {
      List<IndexInfo> lst;

      if (mIndex.TryGetValue(recDate, out lst))
      {
        foreach (var item in lst)
        {
          if (item.FileDate == fileDate)
            return;
        }

        IndexInfo info = new IndexInfo();
        info.FileDate = fileDate;
        info.FileStartPos = filePos;
        lst.Add(info);
        SaveIndex(recDate, info);
      }
      else
      {
        IndexInfo info = new IndexInfo();
        info.FileDate = fileDate;
        info.FileStartPos = filePos;
        lst = new List<IndexInfo>();
        lst.Add(info);
        mIndex.Add(recDate, lst);
        SaveIndex(recDate, info);
      }
    }

    //Zwraca obiekt pakietu odpowiadający zadanemu urządznu
    private static IFrame CreateFrameByType(DeviceType type)
    {
      // Any type not listed throws ArgumentException; LoadFrames and GetDevData call this once per
      // frame read, so a new device type needs a case here.
      switch (type)
      {
        case DeviceType.Inventia: return new SharedObj.Inventia.InventiaFrame();
        case DeviceType.EyeTekOnline: return new SharedObj.EyeTekOnline.EyeTekOnlineFrame();
        case DeviceType.EyeTekOffline: return new SharedObj.EyeTekOffline.EyeTekOfflineFrame();
        case DeviceType.RPK: return new SharedObj.RPK.RPKFrame();
        case DeviceType.Gosafe: return new SharedObj.Gosafe.GosafeFrame();
        case DeviceType.VT300: return new SharedObj.VT300.VT300Frame();
        case DeviceType.Stepp: return new SharedObj.Stepp.SteppFrame();
        case DeviceType.SatDog: return new SharedObj.SatDog.SatDogFrame();
        case DeviceType.GosafePer: return new SharedObj.GosafePersonal.GosafePerFrame();
        case DeviceType.TelWin: return new SharedObj.Teltonica.TelFrame();
        case DeviceType.GosafeTK: return new SharedObj.GosafeTK.GosafeTKFrame();
      }

      throw new ArgumentException("Uknow device type");
    }

    //Wypełnia indeks nowym danym
    void SaveIndex(DateTime recDate, IndexInfo inf)
    {
      byte[] buff = new byte[3*8];
      // Same layout LoadIndex reads back: day ticks, file date ticks, offset.
      DataIntepreter.ToBuff(buff, 0, recDate.Ticks);
      DataIntepreter.ToBuff(buff, 8, inf.FileDate.Ticks);
      DataIntepreter.ToBuff(buff, 16, inf.FileStartPos);

      mIndexFile.Write(buff, 0, buff.Length);
      // Flushed per entry so the index file keeps up with each written frame.
      mIndexFile.Flush();
    }

    //Czyści wczytany już index
    void ClearIndex()
    {
      // Empties each day list, then the map; used by Dispose.
      foreach (var item in mIndex.Values)
      {
        item.Clear();
      }

      mIndex.Clear();
    }


    //Zwraca wszystkie pakiety zawarte w pliku indeksowanym przez \"pathWithPrefix\" 
    //i zawierające się w zakresie czasowym od \"from\" do \"to\"
    private void LoadFrames(ref FrameCollection coll, DateTime fileTime, Int64 filePos, 
      DateTime rangeFrom, DateTime rangeTo)
    {
      // Data files are expected to be named prefix, underscore, the file date as yyyy.MM.dd and
      // ".dat"; a missing file only logs a warning and adds no frames.
      string fileName = mPathWidthPrefix + "_" + fileTime.ToString("yyyy.MM.dd") + ".dat";
      if (!File.Exists(fileName))
      {
        LogMgr.Log(LogMgr.LogLevel.Warning, "DataArch: Nie moża odnaleźć pliku " +
          "z archiwum: {0}.", fileName);
        return;
      }

      IFrame frame = CreateFrameByType(mType);
      FileStream fs = null;
      try
      {
        fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        // Reading starts at the indexed offset, so frames before it in the file are never read.
        fs.Seek(filePos, SeekOrigin.Begin);

        while (frame.FromStream(fs))
        {
          // A frame must pass CheckFrame and Parse before the subclass range test; frames that
          // fail are skipped and reading goes on.
          if (frame.CheckFrame() && frame.Parse())
          {
            if (CheckFrameRecTime(frame, rangeFrom, rangeTo))
              coll.Add(frame);
          }
          // A new frame object is made for each read so the one just added to coll is not
          // refilled.
          frame = CreateFrameByType(mType);
        }
      }
      catch (Exception e)
      {
        // Any exception ends reading of this file; frames already added stay in coll, and the file
        // is closed in finally.
        LogMgr.Log(LogMgr.LogLevel.Error, e);
      }
      finally
      {
        if (fs != null) fs.Close();
      }
    }


    //Sprawdza czy pakiet zawiera rekordy w zadanym zakresie czasowym
    protected abstract bool CheckFrameRecTime(IFrame frame, DateTime rangeFrom, DateTime rangeTo);

    //Aktualizuje index archiwów o pakiet
    protected abstract void AddToIndex(IFrame frame, DateTime fileDate, Int64 filePos);


    //Generuje sciezke do plików archiwów
    protected abstract string GetPathWidthPrefix(string reponsitory, string serialNo);

    #endregion


    #region ----------------------- Static Protected ---------------------------

    //Sprawdza czy numer seryjny jest pojedynczym elementem sciezki
    protected static bool IsSafeSerialNo(string serialNo)
    {
      // Null or empty returns true; otherwise the name must contain no character invalid in a file
      // name, which includes the directory separators, and no "..", so it stays one path element.
      if (String.IsNullOrEmpty(serialNo))
        return true;
      return serialNo.IndexOfAny(Path.GetInvalidFileNameChars()) < 0
        && !serialNo.Contains("..");
    }

    /// <summary>
    /// Dodaje numer seryjny urządzenia do listy tych w repozytorium.
    /// </summary>
    protected static void AppendDevToList(ref List<DeviceInfo> lst, string reponsitoryPath, DeviceType type)
    {
      try
      {
        DirectoryInfo di = new DirectoryInfo(reponsitoryPath);

        FileSystemInfo[] fsis = di.GetFileSystemInfos();
        foreach (var item in fsis)
        {
          // Equality with FileAttributes.Directory matches only entries whose attributes are
          // exactly that flag; a directory with any other attribute set is skipped.
          if (item.Attributes == FileAttributes.Directory)
          {
            DeviceInfo info = new DeviceInfo();
            info.DevType = type;
            // Directory names are parsed as ulong; the first name that fails, or a missing
            // repository directory, throws into the empty catch below, which ends the scan and
            // leaves the devices found so far in lst.
            info.SerialNumber = ulong.Parse(item.Name);

            lst.Add(info);
          }
        }
      }
      catch { }
    }


    /// <summary>
    /// Pobiera dane od zadanego zadanego urządzenia i w zadanym zakresie dat.
    /// </summary>
    /// <returns>Lista zawierająca rekordy wszystkich pakietów spełniających zadane kryteria.</returns>
    protected static FrameCollection GetDevData(string pathWithPrefix, DeviceType type,
      DateTime from, DateTime to)
    {
      // Works without an index: it opens every daily file from from.Date through to and filters by
      // frame CreationTime rather than by record times.
      if (to <= from)
        throw new ArgumentException("DateTime range is incorect");

      DateTime start = DateTime.Now;

      FrameCollection lst = new FrameCollection();

      string currFile = "";

      // Steps one day at a time; for from at day D 10:00 and to at day D+2 08:00 it visits D, D+1
      // and D+2, since D+2 at midnight is not after to.
      for (DateTime date = from.Date; date <= to; )
      {
        currFile = pathWithPrefix + "_" + date.ToString("yyyy.MM.dd") + ".dat";
        if (!File.Exists(currFile))
        {
          date += TimeSpan.FromDays(1);
          continue;
        }

        IFrame frame = CreateFrameByType(type);
        FileStream fs = new FileStream(currFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        while (frame.FromStream(fs))
        {
          // Bounds are inclusive; no CheckFrame or Parse is applied on this path.
          if (frame.CreationTime >= from && frame.CreationTime <= to)
          {
            lst.Add(frame);
            // The break leaves only this file's loop; each later day's file is still opened and,
            // with the count already past 10000, stops after its first in-range frame.
            if (lst.Count > 10000) break;
          }
          frame = CreateFrameByType(type);
        }
        fs.Close();

        date += TimeSpan.FromDays(1);
      }

      DateTime stop = DateTime.Now;

      // Elapsed seconds, with three decimals, and the frame count go to the trace log.
      LogMgr.Log(LogMgr.LogLevel.Trace, "GetDevData time = {0:F3}; reply = {1} records",
        (stop - start).TotalSeconds, lst.Count);

      return lst;
    }

    #endregion
  }
}
