/*
 * Archives RPK frames under repository\RPK\<serial>, with the file prefix "RPK". A frame carries a
 * list of records with non-nullable RTC dates, and each record's day goes into the index, so one
 * frame can be listed under several days at the same offset. The static helpers list devices and
 * read archives by serial number without creating an instance.
 */
using System;
using System.Collections.Generic;
using System.IO;


using Torlafen.DataTypes;
using Torlafen.SrvTools;
using Torlafen.SharedObj;
using Torlafen.CliSrvComm;
using Torlafen.SharedObj.RPK;

namespace Torlafen.ASDataArchiving
{
  class RPKDataStream : DeviceDataStreamBase
  {
    /// <summary>
    /// Konstruktor.
    /// </summary>
    /// <param name="reponsitory">Sciezka do repozytorium</param>
    public RPKDataStream(string reponsitory, string serialNo, bool readOnly)
      : base(DeviceType.RPK, serialNo, reponsitory, readOnly)
    {
    }

    public static void AppendDevToList(ref List<DeviceInfo> lst, string reponsitoryPath)
    {
      AppendDevToList(ref lst, reponsitoryPath + "\\RPK", DeviceType.RPK);
    }

    public static FrameCollection GetDevData(string reponsitoryPath, DevDataFilter filter)
    {
      // Only filtering by serial number is accepted; any other filter type throws.
      if (filter.FilterType != DevDataFilter.FilterBy.SerialNo)
        throw new ArgumentException("FilterType value is incorect");

      if (!IsSafeSerialNo(filter.SerialNo))
        throw new ArgumentException("SerialNo value is incorect");
      // Must match the prefix GetPathWidthPrefix builds so both paths read the same daily files.
      string pathWithPrefix = String.Format("{0}\\RPK\\{1}\\RPK",
        reponsitoryPath, filter.SerialNo);
      return GetDevData(pathWithPrefix, DeviceType.RPK, filter.RangeFrom, filter.RangeTo);
    }

    ///----------------------- Protected -------------------------

    //Aktualizuje index archiwów o pakiet
    protected override void AddToIndex(IFrame frame, DateTime fileDate, Int64 filePos)
    {
      // The cast throws InvalidCastException for any other frame class; WriteFrame has already
      // checked the device type.
      RPKFrame ifrm = (RPKFrame)frame;

      foreach (RPKRecord item in ifrm.Records)
      {
        AddToIndex(item.RTCDate.Date, fileDate, filePos);

        // NewestRecord only moves forward, so it holds the latest record time written by this
        // instance.
        if (!mNewestRecord.HasValue || item.RTCDate > mNewestRecord.Value)
        {
          mNewestRecord = item.RTCDate;
        }
      }
    }

    //Generuje sciezke do plików archiwów
    protected override string GetPathWidthPrefix(string reponsitory, string serialNo)
    {
      if (!IsSafeSerialNo(serialNo))
        throw new ArgumentException("SerialNo value is incorect");
      String path = String.Format("{0}\\RPK\\{1}", reponsitory, serialNo);
      // Called from the base constructor, so read-only instances create the directory too.
      if (!Directory.Exists(path))
      {
        Directory.CreateDirectory(path);
      }

      path += "\\RPK";

      return path;
    }

    //Sprawdza czy pakiet zawiera rekordy w zadanym zakresie czasowym
    protected override bool CheckFrameRecTime(IFrame frame, DateTime rangeFrom, DateTime rangeTo)
    {
      RPKFrame ifrm = (RPKFrame)frame;
      foreach (RPKRecord item in ifrm.Records)
      {
        // True as soon as any record falls in the inclusive range; a frame with no records returns
        // false.
        if (item.RTCDate >= rangeFrom && item.RTCDate <= rangeTo)
          return true;
      }
      return false;
    }
  }
}
