/*
 * Holds a search result: an error code, the accepted measures and the detected levels.
 */
using System.Collections.Generic;

namespace Torlafen.Devices {
  internal class FuelCalibrationInfo {
    public CalibrationError Error;
    public List<FuelMeasure> Measures = new List<FuelMeasure>();
    public List<FuelLevelInfo> Levels = new List<FuelLevelInfo>();
  }
}
