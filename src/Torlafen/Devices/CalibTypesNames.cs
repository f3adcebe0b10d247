/*
 * Maps calibration types to display names and to configuration-file strings. The Dict property
 * builds a table of localized names once, on its first read. CalibTypeFromString turns a type
 * string from a configuration file into a CalibrationType. The canvases use the table for their
 * headings through the item's ToString.
 */
using System;
using System.Collections.Generic;
using Torlafen.DataTypes;
using Torlafen.LangTools;

namespace Torlafen.Devices
{
  /// <summary>
  /// Konwertery nazw typu kalibracji
  /// </summary>
  public static class CalibTypesNames
  {
    /// <summary>
    /// This stays null until Dict is first read. After that the same table is returned, so the
    /// names keep the language that was active at that first read.
    /// </summary>
    private static Dictionary<CalibrationType, CalibTypNameItem> mDictCalibTypeName = null;
    public static Dictionary<CalibrationType, CalibTypNameItem> Dict
    {
      get
      {
        if (mDictCalibTypeName != null)
          return mDictCalibTypeName;
        mDictCalibTypeName = new Dictionary<CalibrationType, CalibTypNameItem>();
        mDictCalibTypeName.Add(CalibrationType.Binary, new CalibTypNameItem(CalibrationType.Binary, LC.Localizer["Devices.CalibBinary"]));
        mDictCalibTypeName.Add(CalibrationType.Linearized, new CalibTypNameItem(CalibrationType.Linearized, LC.Localizer["Devices.CalibLinear"]));
        mDictCalibTypeName.Add(CalibrationType.Temperature, new CalibTypNameItem(CalibrationType.Temperature, LC.Localizer["Devices.CalibTemp"]));
        mDictCalibTypeName.Add(CalibrationType.Voltage, new CalibTypNameItem(CalibrationType.Voltage, LC.Localizer["Devices.CalibVoltage"]));
        mDictCalibTypeName.Add(CalibrationType.MLOffset, new CalibTypNameItem(CalibrationType.MLOffset, LC.Localizer["Devices.CalibMlOffset"]));
        return mDictCalibTypeName;
      }
    }

    /// <summary>
    /// Podaje typ kalibracji na podstawie przekazanego łańcucha tekowego na wejściu
    /// </summary>
    /// <param name="ct">Łańuch tekstowy na wejściu  identyfikujący typ kalibracji z pliku konfiguracyjnego</param>
    /// <returns>Typ kalibracji wykorzystywany w Alfie</returns>
    public static CalibrationType CalibTypeFromString(string ct)
    {
      // The match ignores case, and ct must not be null. Any unlisted string, such as
      // "linearized", gives Unknown, which has no entry in Dict.
      switch (ct.ToLower())
      {
        case "linear":
          return CalibrationType.Linearized;
        case "binary": return CalibrationType.Binary;
        case "voltage": return CalibrationType.Voltage;
        case "multipleroffset": return CalibrationType.MLOffset;
        case "temperature": return CalibrationType.Temperature;
        default: return CalibrationType.Unknown;
      }
    }
  }

  public class CalibTypNameItem
  {
    public CalibrationType CalibTyp;
    public string          CalibName = "";
    public CalibTypNameItem() { }
    public CalibTypNameItem(CalibrationType ct, string name)
    {
      CalibTyp = ct;
      CalibName = name;
    }
    /// <summary>
    /// Returns only the name, so the item displays that text wherever it is shown, as in the
    /// canvases' Localize methods.
    /// </summary>
    public override string ToString()
    {
      return CalibName;
    }
  }

}
