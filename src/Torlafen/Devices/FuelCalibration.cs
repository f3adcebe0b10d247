/*
 * Reads fuel readings from one device's memory-card dump and finds the stable fuel levels among
 * them. Search reads and checks a 1024-byte header, confirms the serial number, then hands the
 * open stream to the reader for that device type. The reader parses data frames, keeps records
 * inside the time window and feeds each measure to a FuelLevel detector. The list overload runs
 * the same detection over measures already in memory. Every detected level passes through
 * AddLevel, which keeps the list rising, and header or frame failures come back in Error instead
 * of being thrown.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Torlafen.DataTypes;

namespace Torlafen.Devices {
  internal static class FuelCalibration {
    //=====================[ поиск калиброечных значений ]============================
    public static FuelCalibrationInfo Search(string fileName, DateTime from, DateTime to, string serialNumber, DeviceType type, int input) {
      // The stream is closed before each return below. The header fills the first 1024 bytes and
      // data frames follow it.
      FileStream mmc = new FileStream(fileName, FileMode.Open, FileAccess.Read);
      FuelCalibrationInfo result = new FuelCalibrationInfo();
      const int headerSize = 1024;
      byte[] hdrBuff= new byte[headerSize];
      // A read shorter than the full header yields MMCFileError.
      if (mmc.Read(hdrBuff, 0, headerSize) != headerSize) {
        mmc.Close();
        result.Error = CalibrationError.MMCFileError;
        return result;
      }
      Torlafen.SharedObj.BaseMMCHeader header;
      // Only EyeTekOffline and RPK dumps are handled; any other type returns DeviceTypeError
      // before the header is looked at.
      switch (type) {
      case DeviceType.EyeTekOffline:
        header = new Torlafen.SharedObj.EyeTekOffline.EyeTekMMCHeader();
        break;
      case DeviceType.RPK:
        header = new Torlafen.SharedObj.RPK.RPKMMCHeader();
        break;
      default:
        mmc.Close();
        result.Error = CalibrationError.DeviceTypeError;
        return result;
      }
      if (header.SetHeaderBuff(hdrBuff) == false) {
        mmc.Close();
        result.Error = CalibrationError.MMCHeaderError;
        return result;
      }
      // A header that loads but fails to parse is reported as DeviceTypeError, not MMCHeaderError.
      if (header.Parse() == false) {
        mmc.Close();
        result.Error = CalibrationError.DeviceTypeError;
        return result;
      }
      // The dump must belong to the requested device, so the full serial number has to match
      // exactly.
      if (header.SerialNumberFull != serialNumber) {
        mmc.Close();
        result.Error = CalibrationError.SerialNumberError;
        return result;
      }
      // The stream now sits just past the header, so each reader starts at the first data frame.
      switch (type) {
      case DeviceType.EyeTekOffline:
        FromOffline(result, mmc, header, from, to, input);
        break;
      case DeviceType.RPK:
        FromRPK(result, mmc, header, from, to, input);
        break;
      }
      mmc.Close();
      return (result);
    }
    //---------------------[ применить калибровку ]------------------
    public static FuelCalibrationInfo Search(List<FuelMeasure> list) {
      // List mode uses a window of 2 and accuracy 2.5. Voltage is set on the caller's own measure
      // objects. No final GetLevel call is made, so only levels closed by a jump in the readings
      // are returned.
      FuelLevel levels = new FuelLevel(2);
      levels.SetAccuracy(2.5F);
      FuelCalibrationInfo result = new FuelCalibrationInfo();
      result.Error = CalibrationError.Ok;
      foreach (FuelMeasure m in list) {
        m.Voltage = (float)(m.Fuel * 79.25 / 19251.2);
        result.Measures.Add(m);
        FuelLevelInfo info = levels.AddMeasure(m);
        if (info != null)
          AddLevel(result, info);
      }
      return(result);
    }

    //---------------------[ поиск для офлайн шок-монитора ]--------------------------
    private static void FromOffline(FuelCalibrationInfo result, FileStream mmc, Torlafen.SharedObj.BaseMMCHeader header, DateTime from, DateTime to, int input) {
      // Uses a window of 10 and accuracy 2. Each 1024-byte block is parsed as one frame. A frame
      // that fails its check or parse stops the scan with DataFileError, but levels found so far
      // are kept and the open level is still flushed at the end.
      FuelLevel levels = new FuelLevel(10);
      levels.SetAccuracy(2F);
      const int buffSize = 1024;
      byte[] buff = new byte[buffSize];
      while (mmc.Position < mmc.Length) {
        int n = mmc.Read(buff, 0, buffSize);
        if (n == 0)
          break;
        Torlafen.SharedObj.EyeTekOffline.EyeTekOfflineFrame frame = new Torlafen.SharedObj.EyeTekOffline.EyeTekOfflineFrame();
        frame.SetData(buff, n, header as Torlafen.SharedObj.EyeTekOffline.EyeTekMMCHeader);
        if (frame.CheckFrame() == false) {
          result.Error = CalibrationError.DataFileError;
          break;
        }
        if (frame.Parse() == false) {
          result.Error = CalibrationError.DataFileError;
          break;
        }
        foreach (Torlafen.SharedObj.EyeTekOffline.EyeTekOfflineRecord r in frame.Records) {
          // Only data records count, and records before from are skipped. Records are taken to be
          // in time order: the first one after to flushes the open level and ends the scan.
          if (r.Status != Torlafen.SharedObj.EyeTekOffline.EyeTekOfflineRecord.RecordStatus.Data)
            continue;
          if (r.RTCDate < from)
            continue;
          if (r.RTCDate > to) {
            FuelLevelInfo linfo = levels.GetLevel(null);
            if (linfo != null)
              AddLevel(result, linfo);
            return;
          }
          FuelMeasure m = new FuelMeasure();
          m.Stamp = r.RTCDate;
          // input is 1-based, so input 1 reads Inputs[0].
          m.Fuel = r.Inputs[input-1];
          // Voltage is Fuel scaled by a fixed ratio.
          m.Voltage = (float)(m.Fuel * 79.25 / 19251.2);
          result.Measures.Add(m);
          FuelLevelInfo info = levels.AddMeasure(m);
          if (info != null)
            AddLevel(result, info);
        }
      }
      // The file is used up, so flush the level still being built.
      FuelLevelInfo info2 = levels.GetLevel(null);
      if (info2 != null)
        AddLevel(result, info2);
    }

    //------------------------[ поиск значений для rpk ]----------------------
    private static void FromRPK(FuelCalibrationInfo result, FileStream mmc, Torlafen.SharedObj.BaseMMCHeader header, DateTime from, DateTime to, int input) {
      // Works like FromOffline except for the frame format and the record filter.
      FuelLevel levels = new FuelLevel(10);
      levels.SetAccuracy(2F);
      const int buffSize = 1024;
      byte[] buff = new byte[buffSize];
      while (mmc.Position < mmc.Length) {
        int n = mmc.Read(buff, 0, buffSize);
        if (n == 0)
          break;
        Torlafen.SharedObj.RPK.RPKFrame frame = new Torlafen.SharedObj.RPK.RPKFrame();
        frame.SetData(buff, n, header as Torlafen.SharedObj.RPK.RPKMMCHeader);
        if (frame.CheckFrame() == false) {
          result.Error = CalibrationError.DataFileError;
          break;
        }
        if (frame.Parse() == false) {
          result.Error = CalibrationError.DataFileError;
          break;
        }
        foreach (Torlafen.SharedObj.RPK.RPKRecord r in frame.Records) {
          // Skips records that are not Valid, and also those with a zero RecTimeSpan.
          if (r.Status != Torlafen.SharedObj.RPK.RPKRecord.RecordStatus.Valid || r.RecTimeSpan == 0)
            continue;
          if (r.RTCDate < from)
            continue;
          if (r.RTCDate > to) {
            FuelLevelInfo linfo = levels.GetLevel(null);
            if (linfo != null)
              AddLevel(result, linfo);
            return;
          }
          FuelMeasure m = new FuelMeasure();
          m.Stamp = r.RTCDate;
          m.Fuel = r.Inputs[input-1];
          m.Voltage = (float)(m.Fuel * 79.25 / 19251.2);
          result.Measures.Add(m);
          FuelLevelInfo info = levels.AddMeasure(m);
          if (info != null)
            AddLevel(result, info);
        }
      }
      FuelLevelInfo info2 = levels.GetLevel(null);
      if (info2 != null)
        AddLevel(result, info2);
    }

    //-----------------[ проверка и добавление уровня ]--------------
    private static void AddLevel(FuelCalibrationInfo result, FuelLevelInfo info) {
      // Keeps levels non-decreasing by Average. A level lower than the last one is dropped, except
      // while at most two levels are held, when it replaces them all. Example: with 10 and 20
      // held, 15 leaves [15]; with 10, 20 and 30 held, 15 is discarded.
      if (result.Levels.Count > 0) {
        if (result.Levels[result.Levels.Count-1].Average > info.Average) {
          if (result.Levels.Count <= 2) {
            result.Levels.Clear();
            result.Levels.Add(info);
          }
          return;
        }
        result.Levels.Add(info);
      }
      else
        result.Levels.Add(info);
    }
  }
}
