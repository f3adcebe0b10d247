/*
 * Archives Gosafe frames under repository\Gosafe\<serial>, with the file prefix "Gosafe". Each
 * frame carries at most one record with a non-nullable RTC date, and that date's day is the
 * frame's index key. The static helpers list devices and read archives by serial number without
 * creating an instance.
 */
using System;
using System.Collections.Generic;
using System.IO;


using Torlafen.DataTypes;
using Torlafen.SrvTools;
using Torlafen.SharedObj;
using Torlafen.CliSrvComm;
using Torlafen.SharedObj.Gosafe;

namespace Torlafen.ASDataArchiving
{
  class GosafeDataStream : DeviceDataStreamBase
  {
    /// <summary>
    /// Konstruktor.
    /// </summary>
    /// <param name="reponsitory">Sciezka do repozytorium</param>
    public GosafeDataStream(string reponsitory, string serialNo, bool readOnly)
      : base(DeviceType.Gosafe, serialNo, reponsitory, readOnly)
    {
    }

    public static void AppendDevToList(ref List<DeviceInfo> lst, string reponsitoryPath)
    {
      AppendDevToList(ref lst, reponsitoryPath + "\\Gosafe", DeviceType.Gosafe);
    }

    public static FrameCollection GetDevData(string reponsitoryPath, DevDataFilter filter)
    {
      // Only filtering by serial number is accepted; any other filter type throws.
      if (filter.FilterType != DevDataFilter.FilterBy.SerialNo)
        throw new ArgumentException("FilterType value is incorect");

      if (!IsSafeSerialNo(filter.SerialNo))
        throw new ArgumentException("SerialNo value is incorect");
      // Must match the prefix GetPathWidthPrefix builds so both paths read the same daily files.
      string pathWithPrefix = String.Format("{0}\\Gosafe\\{1}\\Gosafe",
        reponsitoryPath, filter.SerialNo);
      return GetDevData(pathWithPrefix, DeviceType.Gosafe, filter.RangeFrom, filter.RangeTo);
    }

    ///----------------------- Protected -------------------------

    //Aktualizuje index archiwów o pakiet
    protected override void AddToIndex(IFrame frame, DateTime fileDate, Int64 filePos)
    {
      // The cast throws InvalidCastException for any other frame class; WriteFrame has already
      // checked the device type.
      GosafeFrame ifrm = (GosafeFrame)frame;
      // A frame without a record is still written but adds no index entry and leaves NewestRecord
      // unchanged.
      if (ifrm.Record != null)
      {
        AddToIndex(ifrm.Record.RTCDate.Date, fileDate, filePos);

        if (!mNewestRecord.HasValue || ifrm.Record.RTCDate > mNewestRecord.Value)
        {
          mNewestRecord = ifrm.Record.RTCDate;
        }
      }
    }

    //Generuje sciezke do plików archiwów
    protected override string GetPathWidthPrefix(string reponsitory, string serialNo)
    {
      if (!IsSafeSerialNo(serialNo))
        throw new ArgumentException("SerialNo value is incorect");
      String path = String.Format("{0}\\Gosafe\\{1}", reponsitory, serialNo);
      // Called from the base constructor, so read-only instances create the directory too.
      if (!Directory.Exists(path))
      {
        Directory.CreateDirectory(path);
      }

      path += "\\Gosafe";

      return path;
    }



    //Sprawdza czy pakiet zawiera rekordy w zadanym zakresie czasowym
    protected override bool CheckFrameRecTime(IFrame frame, DateTime rangeFrom, DateTime rangeTo)
    {
      GosafeFrame ifrm = (GosafeFrame)frame;
      GosafeRecord item = ifrm.Record;
      // A frame without a record never matches; both bounds are inclusive.
      if (item != null && item.RTCDate >= rangeFrom && item.RTCDate <= rangeTo)
        return true;
      return false;
    }
  }
}
