/*
 * Archives EyeTekOnline frames under repository\EyeTekOnline\<serial>, with the file prefix
 * "EyeO". Each frame has at most one record, whose RTC date may be missing, and only frames with a
 * dated record are indexed or returned by FindDevData. The static helpers list devices and read
 * archives by serial number without creating an instance.
 */
using System;
using System.Collections.Generic;
using System.IO;


using Torlafen.DataTypes;
using Torlafen.SrvTools;
using Torlafen.SharedObj;
using Torlafen.CliSrvComm;
using Torlafen.SharedObj.EyeTekOnline;


namespace Torlafen.ASDataArchiving
{
  class EyeTekOnlineDataStream : DeviceDataStreamBase
  {
    /// <summary>
    /// Konstruktor.
    /// </summary>
    /// <param name="reponsitory">Sciezka do repozytorium</param>
    public EyeTekOnlineDataStream(string reponsitory, string serialNo, bool readOnly)
      : base(DeviceType.EyeTekOnline, serialNo, reponsitory, readOnly)
    {
    }

    public static void AppendDevToList(ref List<DeviceInfo> lst, string reponsitoryPath)
    {
      AppendDevToList(ref lst, reponsitoryPath + "\\EyeTekOnline", DeviceType.EyeTekOnline);
    }

    public static FrameCollection GetDevData(string reponsitoryPath, DevDataFilter filter)
    {
      // Only filtering by serial number is accepted; any other filter type throws.
      if (filter.FilterType != DevDataFilter.FilterBy.SerialNo)
        throw new ArgumentException("FilterType value is incorect");

      if (!IsSafeSerialNo(filter.SerialNo))
        throw new ArgumentException("SerialNo value is incorect");
      // Must match the prefix GetPathWidthPrefix builds so both paths read the same daily files.
      string pathWithPrefix = String.Format("{0}\\EyeTekOnline\\{1}\\EyeO",
        reponsitoryPath, filter.SerialNo);
      return GetDevData(pathWithPrefix, DeviceType.EyeTekOnline, filter.RangeFrom, filter.RangeTo);
    }

    ///----------------------- Protected -------------------------

    //Aktualizuje index archiwów o pakiet
    protected override void AddToIndex(IFrame frame, DateTime fileDate, Int64 filePos)
    {
      // The cast throws InvalidCastException for any other frame class.
      EyeTekOnlineFrame ifrm = (EyeTekOnlineFrame)frame;
      // A frame with no record or no date is still written to the data stream, but adds no index
      // entry and leaves NewestRecord unchanged.
      if (ifrm.Record != null && ifrm.Record.RTCDate.HasValue)
      {
        AddToIndex(ifrm.Record.RTCDate.Value.Date, fileDate, filePos);
        
        if (!mNewestRecord.HasValue || ifrm.Record.RTCDate.Value > mNewestRecord.Value)
        {
          mNewestRecord = ifrm.Record.RTCDate.Value;
        }
      }
    }

    //Generuje sciezke do plików archiwów
    protected override string GetPathWidthPrefix(string reponsitory, string serialNo)
    {
      if (!IsSafeSerialNo(serialNo))
        throw new ArgumentException("SerialNo value is incorect");
      String path = String.Format("{0}\\EyeTekOnline\\{1}", reponsitory, serialNo);
      // Called from the base constructor, so read-only instances create the directory too.
      if (!Directory.Exists(path))
      {
        Directory.CreateDirectory(path);
      }

      path += "\\EyeO";

      return path;
    }

    //Sprawdza czy pakiet zawiera rekordy w zadanym zakresie czasowym
    protected override bool CheckFrameRecTime(IFrame frame, DateTime rangeFrom, DateTime rangeTo)
    {
      EyeTekOnlineFrame ifrm = (EyeTekOnlineFrame)frame;
      EyeTekOnlineRecord item = ifrm.Record;
      // A frame read back from an indexed offset but lacking a dated record fails here and is
      // never returned; both bounds are inclusive.
      if (item != null && item.RTCDate.HasValue &&
        item.RTCDate.Value >= rangeFrom && item.RTCDate.Value <= rangeTo)
        return true;

      return false;
    }
  }
}
