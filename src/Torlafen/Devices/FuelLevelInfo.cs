/*
 * Describes one detected fuel plateau: its time span and midpoint, mean level, variance and
 * reading count.
 */
using System;

namespace Torlafen.Devices {
  internal class FuelLevelInfo {
    public int LevelID;
    public DateTime Start;
    public DateTime Stop;
    public DateTime Stamp;
    public float Average;
    public int PointCount;
    public double Delta;
    public double Fuel;
  }
}
