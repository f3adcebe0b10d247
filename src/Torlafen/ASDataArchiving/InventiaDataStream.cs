/*
 * Archives Inventia frames under repository\Inventia\<serial>, with the file prefix "Inv". A frame
 * carries a list of records whose RTC dates may be missing; each dated record's day goes into the
 * index, so one frame can be listed under several days at the same offset. The static helpers list
 * devices and read archives by serial number without creating an instance.
 */
using System;
using System.Collections.Generic;
using System.IO;


using Torlafen.DataTypes;
using Torlafen.SrvTools;
using Torlafen.SharedObj;
using Torlafen.CliSrvComm;
using Torlafen.SharedObj.Inventia;


namespace Torlafen.ASDataArchiving
{
  class InventiaDataStream : DeviceDataStreamBase
  {
    /// <summary>
    /// Konstruktor.
    /// </summary>
    /// <param name="reponsitory">Sciezka do repozytorium</param>
    public InventiaDataStream(string reponsitory, string serialNo, bool readOnly)
      : base(DeviceType.Inventia, serialNo, reponsitory, readOnly)
    {
    }

    public static void AppendDevToList(ref List<DeviceInfo> lst, string reponsitoryPath)
    {
      AppendDevToList(ref lst, reponsitoryPath + "\\Inventia", DeviceType.Inventia);
    }

    public static FrameCollection GetDevData(string reponsitoryPath, DevDataFilter filter)
    {
      // Only filtering by serial number is accepted; any other filter type throws.
      if (filter.FilterType != DevDataFilter.FilterBy.SerialNo)
        throw new ArgumentException("FilterType value is incorect");

      if (!IsSafeSerialNo(filter.SerialNo))
        throw new ArgumentException("SerialNo value is incorect");
      // Must match the prefix GetPathWidthPrefix builds so both paths read the same daily files.
      String pathWithPrefix = String.Format("{0}\\Inventia\\{1}\\Inv",
          reponsitoryPath, filter.SerialNo);
      return GetDevData(pathWithPrefix, DeviceType.Inventia, filter.RangeFrom, filter.RangeTo);
    }

    ///----------------------- Protected -------------------------

    //Aktualizuje index archiwów o pakiet
    protected override void AddToIndex(IFrame frame, DateTime fileDate, Int64 filePos)
    {
      // The cast throws InvalidCastException for any other frame class.
      InventiaFrame ifrm = (InventiaFrame)frame;

      foreach (InventiaRecord item in ifrm.Records)
      {
        // Records without an RTC date are neither indexed nor counted by CheckFrameRecTime.
        if (item.RTCDate.HasValue)
        {
          AddToIndex(item.RTCDate.Value.Date, fileDate, filePos);
          
          // Records more than a day ahead of the clock are indexed but do not move NewestRecord:
          // with now at day D 12:00, a record at D+1 13:00 is not before D+1 12:00 and is skipped.
          if ((!mNewestRecord.HasValue || item.RTCDate.Value > mNewestRecord.Value) &&
            item.RTCDate.Value < DateTime.Now + TimeSpan.FromDays(1))
          {
            mNewestRecord = item.RTCDate.Value;
          }
        }
      }
    }

    //Generuje sciezke do plików archiwów
    protected override string GetPathWidthPrefix(string reponsitory, string serialNo)
    {
      if (!IsSafeSerialNo(serialNo))
        throw new ArgumentException("SerialNo value is incorect");
      String path = String.Format("{0}\\Inventia\\{1}", reponsitory, serialNo);
      // Called from the base constructor, so read-only instances create the directory too.
      if (!Directory.Exists(path))
      {
        Directory.CreateDirectory(path);
      }

      path += "\\Inv";

      return path;
    }



    //Sprawdza czy pakiet zawiera rekordy w zadanym zakresie czasowym
    protected override bool CheckFrameRecTime(IFrame frame, DateTime rangeFrom, DateTime rangeTo)
    {
      InventiaFrame ifrm = (InventiaFrame)frame;
      foreach (InventiaRecord item in ifrm.Records)
      {
        // True as soon as any dated record falls in the inclusive range; a frame with no dated
        // records returns false.
        if (item.RTCDate.HasValue &&
          item.RTCDate.Value >= rangeFrom && item.RTCDate.Value <= rangeTo)
          return true;
      }
      return false;
    }
  }
}
